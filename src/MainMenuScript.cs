using UnityEngine;

/// <summary>
/// The main menu of scene 0: level select, random level, achievements, options and exit. Its
/// buttons act only while no window is open.
/// </summary>
[System.Serializable]
public class MainMenuScript : MonoBehaviour
{
	public ControllerScript controller;
	
	private Rect levelSelectRect;
	private Rect randomLevelRect;
	private Rect achievementsRect;
	private Rect optionsRect;
	private Rect exitRect;
	
	public virtual void Start()
	{
		controller = (ControllerScript)GameObject.FindWithTag("GameController").GetComponent(typeof(ControllerScript));
		ResetLayout();
		controller.soundManager.PlayMenuMusic();
	}
	
	/// <summary>
	/// One column of buttons in the middle of the current screen, a tenth of its height each. It
	/// reads only the screen size, so it works before Start too.
	/// </summary>
	public virtual void ResetLayout()
	{
		float width = Screen.width/3;
		float height = Screen.height/10;
		float x = (Screen.width - width)/2;
		float y = Screen.height/4;
		float step = height*1.2F;
		
		levelSelectRect = new Rect(x, y, width, height);
		randomLevelRect = new Rect(x, y + step, width, height);
		achievementsRect = new Rect(x, y + step*2, width, height);
		optionsRect = new Rect(x, y + step*3, width, height);
		exitRect = new Rect(x, y + step*4, width, height);
	}
	
	public virtual void OnGUI()
	{
		// WindowsDrawer keeps the game paused while one of its windows is open.
		bool noWindow = !controller.gamePaused;
		
		if (GUI.Button(levelSelectRect, controller.LoadMessage("select_level"), controller.dropsButton) && noWindow)
		controller.windowsDrawer.Show("SelectLevelSplash");
		
		if (GUI.Button(randomLevelRect, controller.LoadMessage("random_level"), controller.dropsButton) && noWindow)
		{
			controller.fader = true;
			Application.LoadLevel("RandomLevel");
			controller.soundManager.PlaySound("level_load");
			controller.StartGame();
			StatisticManager.StartRandomLevel();
		}
		
		if (GUI.Button(achievementsRect, controller.LoadMessage("achievements"), controller.dropsButton) && noWindow)
		controller.windowsDrawer.Show("AllAchievementsWindow");
		
		if (GUI.Button(optionsRect, controller.LoadMessage("options"), controller.dropsButton) && noWindow)
		controller.windowsDrawer.Show("OptionsSplash");
		
		if (GUI.Button(exitRect, controller.LoadMessage("exit"), controller.dropsButton) && noWindow)
		{
			if (controller.premium == true)
			Application.Quit();
			else
			controller.windowsDrawer.Show("ExitLimited");
		}
	}
}
