/*
 * Holds the list of achievements and writes it to or reads it from an XML file. Entries are looked
 * up by ID, and the first match is used.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[System.Serializable]
[XmlRoot("AchievemensData")]
public class AchievementsData{

	[XmlArray("Achievements")]
	[XmlArrayItem("Achievement")]
	public List<Achievement> achievements;
	
	public string path = "player.svg";
	
	
  	public AchievementsData(){
  		achievements=new List<Achievement>();
  	}
	
	/// <summary>
	/// Clears only the in-memory flags; Save must be called to keep the change.
	/// </summary>
	public virtual void ResetAchievements(){
		foreach(Achievement ach in achievements){
			ach.achieved=false;
		}
	}
	public virtual Achievement AddAchievement(string achieveID){
		Achievement newAchieve=new Achievement();
		newAchieve.achieveID=achieveID;
		achievements.Add(newAchieve);
		return newAchieve;
	}
	/// <summary>
	/// Returns -1 when no entry has the ID.
	/// </summary>
	public virtual int GetAchievementIndex(string achieveID){
		return achievements.FindIndex(delegate(Achievement ach){return (ach._achieveID==achieveID);});
	}
	/// <summary>
	/// A missing ID is added as a new entry rather than returned as null, so callers always get an
	/// object. The new entry's threshold is the float default of 0.
	/// </summary>
	public virtual Achievement GetAchievement(string achieveID){
		Achievement ach;
		ach=achievements.Find(delegate(Achievement item){if(item._achieveID==achieveID)return true; else return false;});
		if(ach==null){
			return AddAchievement(achieveID);	
		}else{
			return ach;
		}
	}
	/// <summary>
	/// Does nothing for an unknown ID, unlike GetAchievement, which adds it.
	/// </summary>
	public virtual void SetAchieved(string achieveID){
		int achIndex;
		achIndex=achievements.FindIndex(delegate(Achievement ach){return (ach._achieveID==achieveID);});
		if(achIndex!=-1){
			achievements[achIndex].achieved=true;
		}
	}
	
	public virtual void Save(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(AchievementsData));
        using System.IO.Stream stream = new FileStream(path, FileMode.Create);
        serializer.Serialize(stream, this);
        stream.Close();
    }
    
    public static AchievementsData Load(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(AchievementsData));
        using System.IO.Stream stream = new FileStream(path, FileMode.Open);
        AchievementsData container = serializer.Deserialize(stream) as AchievementsData;
        stream.Close();
        return container;
    }
}
