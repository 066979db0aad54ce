/*
 * Per-level play record serialised to XML as LevelName, LevelPlayTime, WinsCount and FailsCount
 * elements; counters start at zero.
 */
using UnityEngine;

using System.Xml;
using System.Xml.Serialization;



[System.Serializable]
public class LevelStatistic
{
	[XmlElement("LevelName")]
    public string levelName;
	
	[XmlElement("LevelPlayTime")]
    public float levelPlayTime = 0;
	
	[XmlElement("WinsCount")]
    public int winsCount = 0;
	
	[XmlElement("FailsCount")]
    public int failsCount = 0;
}
