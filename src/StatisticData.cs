/*
 * Keeps play statistics in public fields that XmlSerializer maps to the named XML elements. Save
 * writes the whole object to a file, and Load and LoadFromText read one back from a file or a
 * string, both with external XML resolution turned off.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System;

[Serializable]
[XmlRootAttribute("StatisticData")]
public class StatisticData {//этот объект хранится в памяти локально.
	[XmlArray("LevelsStatistic")]
	[XmlArrayItem("LevelsStatistic")]
	public List<LevelStatistic> levelsStatistic;

	[XmlArrayItem("Session")]
	[XmlArray("PlaySessions")]
	public List<float> session;

	[XmlElement("TotalPlayTime")]
	public float totalPlayTime;

	[XmlElement("TotalPlayStandartTime")]
	public float totalPlayStandartTime;

	[XmlElement("TotalPlayRandomTime")]
	public float totalPlayRandomTime;

	[XmlElement("TotalLevelsDone")]
	public int totalLevelsDone;
	
	[XmlElement("TotalLevelsFail")]
	public int totalLevelsFail;

	[XmlElement("TotalRandomLevelsDone")]
	public int totalRandomLevelsDone;

	[XmlElement("TotalRandomLevelsFail")]
	public int totalRandomLevelsFail;


	/// <summary>
	/// This field has no XmlIgnore, so path is written to the file as an element of its own.
	/// </summary>
	public string path;

	/// <summary>
	/// XmlSerializer calls this parameterless constructor before it reads any elements, so a file
	/// without the list elements still gives empty lists rather than null ones.
	/// </summary>
	public StatisticData(){
		levelsStatistic = new List<LevelStatistic>();
		session = new List<float>();
		path = "statisticData.xml";
	}

	/// <summary>
	/// The file is chosen by the argument, not by the path field, and FileMode.Create replaces any
	/// file already there.
	/// </summary>
	public virtual void Save(string path){
		var serializer = new XmlSerializer(typeof(StatisticData));
		using Stream stream = new FileStream(path, FileMode.Create);
		serializer.Serialize(stream, this);
		stream.Close();
	}

	public static StatisticData Load(string path){
		var serializer = new XmlSerializer(typeof(StatisticData));
		using Stream stream = new FileStream(path, FileMode.Open);
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.XmlResolver = null;
		XmlReader reader = XmlReader.Create(stream, settings);
		StatisticData deserialized = serializer.Deserialize(reader) as StatisticData;
		stream.Close();
		return deserialized;
	}

	public static StatisticData LoadFromText(string text){
		var serializer = new XmlSerializer(typeof(StatisticData));		
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.XmlResolver = null;
		return serializer.Deserialize(XmlReader.Create(new StringReader(text), settings)) as StatisticData;
	}
}
