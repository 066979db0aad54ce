/*
 * Grants tiered achievements and queues the granted ones in achievesToShow, oldest first.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AchievementController{
	[System.NonSerialized]
	public static ControllerScript controller;
	[System.NonSerialized]
	public static List<Achievement> achievesToShow = new List<Achievement>();
	
	/// <summary>
	/// Removes the oldest queued entry, so the list must not be empty.
	/// </summary>
	public static void DeleteAchieveFromArray(){
		achievesToShow.RemoveAt(0);
	}
	/// <summary>
	/// Marks the entry achieved in the shared data and writes it to disk before queuing it.
	/// </summary>
	public static void AddAchieveToArray(Achievement newAchieve){
		Achievements.achievementsData.SetAchieved(newAchieve.achieveID);
		Achievements.RefreshAchievementsData();
		achievesToShow.Add(newAchieve);
	}
	/// <summary>
	/// The ID is joined with a tier digit as text, so "block_enemy" tries block_enemy1, then 2,
	/// then 3. At most one tier is granted per call, and because achieved entries fail Check, later
	/// calls move on to the next tier.
	/// </summary>
	public static void ProcessAchieve(string achieveID, int checkValue){
		if(Achievements.achievementsData.GetAchievement(string.Empty+achieveID+1).Check(checkValue)){
			AddAchieveToArray(Achievements.achievementsData.GetAchievement(string.Empty+achieveID+1));
		}else if(Achievements.achievementsData.GetAchievement(string.Empty+achieveID+2).Check(checkValue)){
			AddAchieveToArray(Achievements.achievementsData.GetAchievement(string.Empty+achieveID+2));
		}else if(Achievements.achievementsData.GetAchievement(string.Empty+achieveID+3).Check(checkValue)){
			AddAchieveToArray(Achievements.achievementsData.GetAchievement(string.Empty+achieveID+3));
		}
	}
}
