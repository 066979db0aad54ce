/*
 * Keeps running counters for game events. Each event method bumps its counter and hands the new
 * total to AchievementController.ProcessAchieve under a base ID. achievementsData must be assigned
 * before any of these run, and RefreshAchievementsData replaces it with a copy read back from
 * disk.
 */
using UnityEngine;

public static class Achievements{
	/// <summary>
	/// Streak state for ErgsStreak: seconds since the last erg, the gap allowed between ergs,
	/// whether a streak is running and how many ergs it holds.
	/// </summary>
	[System.NonSerialized]
	public static float ergsStreakTimer = 0.0f;
	[System.NonSerialized]
	public static float ergsStreakDelay = 5.0f;
	[System.NonSerialized]
	public static bool ergsStreakTimerEnabled = false;
	[System.NonSerialized]
	public static int ergsStreakCount = 0;
	[System.NonSerialized]
	public static AchievementsData achievementsData;
	[System.NonSerialized]
	public static ControllerScript controller;
	
	/// <summary>
	/// The counters live only in these static fields; nothing in this class saves or loads them.
	/// </summary>
	[System.NonSerialized]
	public static int totalCollectedDrops;
	[System.NonSerialized]
	public static int totalCollectedDoubleDrops;
	
	[System.NonSerialized]
	public static int wholeWallsExploded;
	[System.NonSerialized]
	public static int wholeEnemyesExploded;
	[System.NonSerialized]
	public static int wholeEnemyesBlocked;
	[System.NonSerialized]
	public static int wholeBonusCollected;
	[System.NonSerialized]
	public static int totalMushroomGrowed;
	
	[System.NonSerialized]
	public static int levelsCompleted;
	[System.NonSerialized]
	public static int randomLevelsCompleted;
	
	[System.NonSerialized]
	public static int wholeSavedEnergy;
	
	public static void LevelForTime(float resultTime){
	
	}
	
	/// <summary>
	/// The controller is found by tag once and then cached. Saving and then loading the same file
	/// replaces achievementsData with a new instance, so objects fetched from the old one are no
	/// longer part of it.
	/// </summary>
	public static void RefreshAchievementsData(){
		if(controller==null){
			controller=(ControllerScript)GameObject.FindWithTag("GameController").GetComponent(typeof(ControllerScript));
		}
		achievementsData.Save(System.IO.Path.Combine(controller.GetSavePath(false), controller.achievementsDataFileName));
		achievementsData=AchievementsData.Load(System.IO.Path.Combine(controller.GetSavePath(false), controller.achievementsDataFileName));
	}
	public static void GetScoreBonus(int bonusValue){
		wholeBonusCollected++;
		AchievementController.ProcessAchieve("total_bonus_number", wholeBonusCollected);
	}
	public static void GrowMushroom(){
		totalMushroomGrowed++;
		AchievementController.ProcessAchieve("total_mushroom_growed", totalMushroomGrowed);
	}
	public static void TotalCompletedLevels(){
		levelsCompleted++;
		AchievementController.ProcessAchieve("total_levels_completed", levelsCompleted);
	}
	public static void TotalCompletedRandomLevels(){
		randomLevelsCompleted++;
		AchievementController.ProcessAchieve("total_random_levels_completed", randomLevelsCompleted);
	}
	public static void SavedEnergy(){
		wholeSavedEnergy++;
		AchievementController.ProcessAchieve("saved_energy", wholeSavedEnergy);
	}
	public static void BlockEnemy(){
		wholeEnemyesBlocked++;
		AchievementController.ProcessAchieve("block_enemy", wholeEnemyesBlocked);
	}
	public static void TotalEnemyesExploded(){
		wholeEnemyesExploded++;
		AchievementController.ProcessAchieve("total_enemy_exploded", wholeEnemyesExploded);
	}
	public static void TotalWallsExploded(){
		wholeWallsExploded++;
		AchievementController.ProcessAchieve("total_walls_exploded", wholeWallsExploded);
	}
	public static void TotalDropsCollected(){
		totalCollectedDrops++;
		AchievementController.ProcessAchieve("total_drops_collected", totalCollectedDrops);
	}
	public static void TotalDoubleDropsCollected(){
		totalCollectedDoubleDrops++;
		// The total is reduced by five before the check, so the sixth double drop is checked as 1.
		AchievementController.ProcessAchieve("total_double_drops_collected", totalCollectedDoubleDrops-5);
	}
	/// <summary>
	/// Ergs taken within ergsStreakDelay seconds of each other make a streak. Called with false every
	/// frame: once the delay runs out, the streak's length is checked against the tiers.
	/// </summary>
	public static void ErgsStreak(bool gotErg){
		// Each erg restarts the timer. With a 5-second delay, ergs at 0, 2 and 4 seconds form one
		// streak of 3, which is checked a little after 9 seconds.
		if(gotErg){
			ergsStreakCount++;
			ergsStreakTimer=0;
			ergsStreakTimerEnabled=true;
		}else if(ergsStreakTimerEnabled){
			ergsStreakTimer+=Time.deltaTime;
			if(ergsStreakTimer>ergsStreakDelay){
				ergsStreakTimerEnabled=false;
				// The count is reset only after the check, so the full streak length is what gets
				// compared against the tiers.
				AchievementController.ProcessAchieve("ergs_streak", ergsStreakCount);
				ergsStreakCount=0;
			}
		}
	}
}
