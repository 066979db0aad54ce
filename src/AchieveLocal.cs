/*
 * Holds an achievement ID with a name and a description, each mapped to an XML attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class AchieveLocal{
	[XmlAttribute("achieve_id")]
	public string achieveId;
	[XmlAttribute("achieve_name")]
	public string achieveName;
	[XmlAttribute("achieve_description")]
	public string achieveDescription;
}
