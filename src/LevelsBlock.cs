/*
 * A titled group of Level entries with stars needed, stars collected and a locked flag;
 * XmlSerializer writes the flags as block attributes and each level as a level item. The
 * properties just wrap the underscored fields.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;


[System.Serializable]
public class LevelsBlock
{
    [XmlArrayItem("level")]
    public List <Level> levels = null;
	
	[XmlAttribute("title")]
	public string _title;
	
	[XmlAttribute("stars_need")]
	public int _starsNeed;
	
	[XmlAttribute("stars_collected")]
	public int _starsCollected;
	
	[XmlAttribute("locked")]
	public bool _locked;

    /// <summary>
    /// The list starts empty, not null, so AddNewLevel can append at once.
    /// </summary>
    public LevelsBlock()
    {
        levels = new List <Level>();
    }

	public virtual int starsNeed
	{
		get { return _starsNeed; }
		set { _starsNeed = value; }
	}

	public virtual int starsCollected
	{
		get { return _starsCollected; }
		set { _starsCollected = value; }
	}

	public virtual bool locked
	{
		get { return _locked; }
		set { _locked = value; }
	}

	public virtual string title
	{
		get { return _title; }
		set { _title = value; }
	}

    public virtual void LoadNextLevel(int loadedLevel)
    {
    }

	/// <summary>
	/// Creates a named Level, appends it and returns it so the caller can fill it further.
	/// </summary>
	public virtual Level AddNewLevel(string levelName)
	{
		Level currentlevel = new Level();
		currentlevel.levelName = levelName;
		levels.Add(currentlevel);
		return currentlevel;
	}
}
