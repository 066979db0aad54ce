/*
 * An XML-backed store of game text and achievements, loaded from a file or a string with
 * XmlSerializer and always written back whole. Messages are looked up by ID, and SetMessageID
 * appends a placeholder entry and saves the file at once under Application.dataPath.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.IO;

[Serializable]
[XmlRoot("GameData")]
public class GameData
{
	[XmlArray("Messages")] [XmlArrayItem("Message")] public List<Message> messages = new List<Message>();
	/// <summary>
	/// Each achievement element is named Achievements and sits inside an Achievements array
	/// element.
	/// </summary>
	[XmlArray("Achievements")] [XmlArrayItem("Achievements")] public List<AchieveLocal> achievements = new List<AchieveLocal>();

	/// <summary>
	/// This is a public field, so XmlSerializer writes it into the saved XML too.
	/// </summary>
	public string path = "gameData.xml";

	public virtual string GetValue(string type, string name)
	{
		string result;

		switch (type)
		{
			case "message":
				Message mes = messages.Find(mess => mess.messageID == name);

				// The first message with a matching ID wins. A missing ID gives an empty string,
				// and any type other than message gives the text wrong type argument.
				result = mes == null ? string.Empty : mes.messageString;
				break;

			default:
				result = "wrong type argument";
				break;
		}

		return result;
	}

	public virtual string SetMessageID(string newID)
	{
		Message fill = new Message();
		fill.messageID = newID;
		// The placeholder shows its 1-based position: with two messages stored, it reads NEW ID
		// at# 3 with ID: followed by the ID.
		fill.messageString = "NEW ID at# " + (messages.Count + 1) + " with ID: " + newID;

		messages.Add(fill);

		Save(System.IO.Path.Combine(Application.dataPath, path));

		return fill.messageString;
	}

	public virtual string GetMessage(string messID)
	{
		string result = GetValue("message", messID);
		return result;
	}

	public virtual void Save(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(GameData));
		// FileMode.Create truncates an existing file, so the whole file is written anew.
		using Stream stream = new FileStream(path, FileMode.Create);
		serializer.Serialize(stream, this);
		stream.Close();
	}

	public static GameData Load(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(GameData));
		using Stream stream = new FileStream(path, FileMode.Open);
		GameData result = serializer.Deserialize(XmlReader.Create(stream, CreateReaderSettings())) as GameData;
		stream.Close();

		return result;
	}

	// Loads an xml from a text
	public static GameData LoadFromText(string text)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(GameData));
		return serializer.Deserialize(XmlReader.Create(new StringReader(text), CreateReaderSettings())) as GameData;
	}

	private static XmlReaderSettings CreateReaderSettings()
	{
		XmlReaderSettings settings = new XmlReaderSettings();
		// Without a resolver, the reader does not fetch external resources such as DTDs that the
		// XML references.
		settings.XmlResolver = null;
		return settings;
	}
}
