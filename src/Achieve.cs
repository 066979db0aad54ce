/*
 * An achievement record read from XML attributes, with a lock flag and a direction flag that
 * decides whether its threshold must be exceeded or undercut. Setting achieved also reports the
 * change through the scene's controller.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;

[System.Serializable]
public class Achieve{
	[XmlAttribute("achieve_ID")]
	public string achieveID;
	[XmlAttribute("name")]
	public string name;
	[XmlAttribute("description")]
	public string description;
	[XmlAttribute("control_value")]
	public float achieveValue;
	[XmlAttribute("need_larger_value")]
	public bool larger;
	[XmlAttribute("achieved")]
	public bool _achieved;
	[XmlAttribute("locked")]
	public bool locked;
	[XmlAttribute("unlock")]
	public string unlock;
	
	public Achieve(){
		name=string.Empty;
		description=string.Empty;
		achieveValue=0;
		unlock=string.Empty;
	}
	
	public virtual bool achieved{
		get{
			return _achieved;
		}
		// Needs an object named GameController carrying a ControllerScript in the scene, because
		// the lookup result is used directly.
		set{
			GameObject controlGO = GameObject.Find("GameController");
			ControllerScript controller = (ControllerScript)controlGO.GetComponent(typeof(ControllerScript));
			controller.ShowMessage("achieved value of "+achieveID+" has been set to "+value);
			_achieved=value;
		}
	}
	/// <summary>
	/// Comparisons are strict. With achieveValue 10 and larger true, 11 passes and 10 fails; with
	/// larger false, 9 passes. Locked or already achieved entries never pass.
	/// </summary>
	public virtual bool Check(float currentValue){
		bool needLarger = true;
		bool returnValue = false;
		
		if(!locked && !achieved){
			if(larger==needLarger){
				if(currentValue>achieveValue){
					returnValue=true;
				}
			}else{
				if(currentValue<achieveValue){
					returnValue=true;
				}
			}
		}
		
		return returnValue;
	}
}
