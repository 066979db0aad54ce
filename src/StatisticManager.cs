/*
 * Adds level counts and play time to controller.statisticData as scenes load and levels end. One
 * shared levelTimer holds the Time.time at which the current run began. Each finish, fail or
 * random restart adds the time since then to the standard or random total and resets the timer, so
 * consecutive outcomes split the time without overlap. Most methods read controller, so it must be
 * assigned first.
 */
using UnityEngine;

public static class StatisticManager {
	[System.NonSerialized]
	public static bool gatherStatistic;
	[System.NonSerialized]
	public static float currentLevelStartTime;
	[System.NonSerialized]
	public static ControllerScript controller;
	[System.NonSerialized]
	public static float levelTimer;
	[System.NonSerialized]
	public static string previousLevelName;


	public static void GameStart(){
	}

	public static void StartLevel(){
		// The timer restarts only when the scene name changes; on a reload of the same level it
		// runs on from the last finish or fail.
		if (Application.loadedLevelName == "GameCompleted")
			FinishGame ();
		else if (Application.loadedLevelName != "MainMenu")
			if (previousLevelName != Application.loadedLevelName) {
				previousLevelName = Application.loadedLevelName;
				levelTimer = Time.time;
			}
	}

	public static void FinishLevel(){
		if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "GameCompleted") {
			controller.statisticData.totalLevelsDone+=1;
			// For example, a timer at 10 s and a finish at 45 s add 35 to the standard total and
			// move the timer to 45.
			controller.statisticData.totalPlayStandartTime += (Time.time - levelTimer);
			levelTimer = Time.time;
		}
	}

	public static void FailLevel(){
		if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "GameCompleted") {
			controller.statisticData.totalLevelsFail+=1;
			controller.statisticData.totalPlayStandartTime += (Time.time - levelTimer);
			levelTimer = Time.time;
		}
	}

	public static void FinishGame(){
		// Time.time counts from the start of the application, so this stores the whole time up to
		// completion in place of adding to it.
		controller.statisticData.totalPlayTime = Time.time;
	}

	public static void StartRandomLevel(){
		levelTimer = Time.time;
	}

	public static void FinishRandomLevel(){
		controller.statisticData.totalRandomLevelsDone+=1;
		controller.statisticData.totalPlayRandomTime += (Time.time - levelTimer);
		levelTimer = Time.time;
	}

	public static void RestartRandomLevel(){
		controller.statisticData.totalRandomLevelsFail+=1;
		controller.statisticData.totalPlayRandomTime += (Time.time - levelTimer);
		levelTimer = Time.time;
	}

}
