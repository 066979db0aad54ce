/*
 * An achievement record serialized to XML, whose properties wrap the public fields and whose Check
 * grants it once a value passes its threshold.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;

[System.Serializable]
public class Achievement{
	[XmlAttribute("achieve_ID")]
	public string _achieveID;
	[XmlAttribute("name")]
	public string _name;
	[XmlAttribute("description")]
	public string _description;
	[XmlAttribute("control_value")]
	public float _value;
	[XmlAttribute("achieved")]
	public bool _achieved;
	
	public virtual string achieveID{
		get{
			return _achieveID;
		}
		set{
			_achieveID=value;
		}
	}
	
	public virtual void SetAchieved(){
		_achieved=true;
	}
	
	public virtual bool achieved{
		get{
			return _achieved;
		}
		set{
			_achieved=value;
		}
	}
	
	public virtual string name{
		get{
			return _name;
		}
		set{
			_name=value;
		}
	}
	
	public virtual string description{
		get{
			return _description;
		}
		set{
			_description=value;
		}
	}
	
	/// <summary>
	/// Passes only when the entry is not yet achieved and the value is strictly above _value: with
	/// _value 10, 10 fails and 11 passes.
	/// </summary>
	public virtual bool Check(float currentValue){
		if(achieved || currentValue<=_value)
			return false;
			
		return true;
	}
}
