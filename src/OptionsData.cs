/*
 * Holds the player's sound, music, resolution, fullscreen, tutorial and last-played settings, and
 * moves them to and from an XML file through XmlSerializer, which writes every public field.
 */
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Player options, saved as XML in the config file beside the data folder.
/// </summary>
[System.Serializable]
public class OptionsData
{
	public float soundVolume;
	public float musicVolume;
	public int resolutionWidth;
	public int resolutionHeight;
	public int fullscreen;
	public int showTutorial;
	public int lastPlayedLevel;
	public int lastPlayedBlock;

	public virtual void Save(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(OptionsData));
		using Stream stream = new FileStream(path, FileMode.Create);
		serializer.Serialize(stream, this);
		stream.Close();
	}

	/// <summary>
	/// FileMode.Open makes a missing file throw FileNotFoundException rather than give defaults.
	/// </summary>
	public static OptionsData Load(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(OptionsData));
		using Stream stream = new FileStream(path, FileMode.Open);
		OptionsData options = serializer.Deserialize(stream) as OptionsData;
		stream.Close();
		return options;
	}
}
