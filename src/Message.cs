using System.Xml.Serialization;

/// <summary>
/// One localised text of GameData, found by its ID.
/// </summary>
[System.Serializable]
public class Message
{
	[XmlAttribute("id")]
	public string messageID;
	[XmlAttribute("text")]
	public string messageString;
}
