/*
 * Draws the game's modal windows with Unity's immediate-mode GUI and chooses which one to draw
 * from the windowName string: Show sets it and Close clears it. On every GUI pass OnGUI sizes the
 * window, pauses the game through the controller and calls one window function. That function
 * draws its content only after windowAnimMultipler rises past showContentSizeLimit, a check that
 * CheckWindowSize makes once per Update. Update also runs small timers: a pulse for a wrong press,
 * a shrink rect, and an energy-ball flight that turns leftover energy into score one ball at a
 * time. Buttons usually call Close and then ask the controller to save, reset or load a level. To
 * swap windows they call Close and then Show in the same pass.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WindowsDrawer : MonoBehaviour
{
	/// <summary>
	/// The ControllerScript on the same GameObject, fetched in Init. Almost every style, picture,
	/// message lookup and game action in these windows goes through it, so Init must run before
	/// OnGUI draws anything.
	/// </summary>
	public ControllerScript controller;
	public SoundManager soundManager;
	
	/// <summary>
	/// Message keys for the level-select tabs. They are indexed by block number and passed through
	/// controller.LoadMessage, so there must be at least one entry per block in
	/// controller.levelsData.levelBlocks.
	/// </summary>
	public string[] groupNames;
	
	/// <summary>
	/// How far the flying ball is drawn from the energy counter toward its target inside the
	/// window. x scales the horizontal position and the width, y scales the vertical position and
	/// the height, so (0,0) draws the ball on the counter and (1,1) draws it on the target.
	/// </summary>
	public Vector2 mushroomFlyPosMultipler;
	public float mushroomFlySizeMultipler;
	
	public Rect mushroomFlyRect;
	
	
	/// <summary>
	/// Balls still to launch in the saved-energy bonus. SavedEnergyBonus sets it from
	/// controller.currentEnergy, and ProcessMushroomFly takes one off per launch.
	/// </summary>
	public int mushroomsLeftToFly;
	/// <summary>
	/// While true, OnGUI draws the full-screen flight window and ProcessMushroomFly runs its launch
	/// timer. ProcessMushroomFly switches it off once no balls are left.
	/// </summary>
	public bool mushroomFly;
	
	/// <summary>
	/// Seconds between two launches. The current time starts at 1, already past this limit, so the
	/// first launch of the first run happens on the first Update. Later runs start from 0 and wait
	/// the full 0.66 seconds.
	/// </summary>
	private float mushroomFlyTime = 0.66F;
	public float currentMushroomFlyTime = 1;
    
    public Font buttonFont;
    /// <summary>
    /// Name of the open window, matched against the cases in the OnGUI switch. The empty string
    /// means no window is open and makes OnGUI unpause the game on every pass.
    /// </summary>
    protected string windowName = string.Empty;
	
	public GUIStyle dropsWindow;
	
	public GUIStyle invisibleWindow;
	public GUIStyle redText;
	public GUIStyle greenText;
	public GUIStyle whiteText;
	public GUIStyle bigLetters;
	public GUIStyle fatButton;
	public GUIStyle pictureWithBorder;
	
	public Texture menuIcon;
	public Texture homeIcon;
	public Texture okIcon;
	public Texture restartIcon;
	public Texture nextIcon;
	public Texture optionsIcon;
	public Texture achieveIcon;
	public Texture solutionIcon;
	public Texture exitIcon;
	
	public Texture achievePicture;
	public Texture dropPicture;
	public Texture fakeButton;
	
	/// <summary>
	/// Scale applied to the width and height of windowRect in SetWindowRect. A window's content and
	/// title are drawn only while this is above showContentSizeLimit.
	/// </summary>
	public float windowAnimMultipler;
	public float showContentSizeLimit = 0.5F;
	
	public Animator animator;
	
	/// <summary>
	/// SetWindowRect rebuilds this on every GUI pass while a window is open, so the starting value
	/// is replaced before any window function reads it.
	/// </summary>
	public Rect windowRect = new Rect(150,150,550,450);
	
	/// <summary>
	/// Set when the sound slider's value differs from the stored volume. The next frame in which
	/// the left mouse button is released plays the "ok" sample once and clears the flag, which
	/// gives one preview sound per drag.
	/// </summary>
	public bool soundVolumeChanged;
	
	/// <summary>
	/// The full screen minus a 20-pixel margin on every side, rebuilt in SetWindowRect. The
	/// achievements list and level select use it.
	/// </summary>
	public Rect bigWindowRect = new Rect(150,150,550,450);
	private float windowAnimTime = 0.7F;
	private float currentWindowAnimTime;
	
	private int curPictureNumber = 0;
    /// <summary>
    /// Timers for BetterThanEnemyBonus: one point is converted each time curSplashAnimTime passes
    /// splashAnimTime, which is one second. curSplashAnimTime starts equal to the limit, so the
    /// first conversion comes on the first repaint.
    /// </summary>
    private float splashAnimTime = 1;
    private float curSplashAnimTime = 1;
	
	/// <summary>
	/// Points awarded in the current bonus window, shown as "+ N". Close sets it back to 0.
	/// </summary>
	private int totalBonus = 0;
	
	/// <summary>
	/// The title that OnGUI looks up on every pass. GUI.Window receives the ToShow copy, which
	/// CheckWindowSize keeps empty until content may be shown, so no title sits on a half-grown
	/// window.
	/// </summary>
	private string currentWindowTitle;
	private string currentWindowTitleToShow;

    /// <summary>
    /// Pixels at the top of the big window kept free above the achievement rows.
    /// BigWindowCalculator takes this off the usable height, and AllAchievementsWindow adds it to
    /// every row's y.
    /// </summary>
    private int bigWindowTopOffset = 80;
	
    private float newSoundVolume;
    private float newMusicVolume;
	
    /// <summary>
    /// Index of the selected level block in level select. It changes only when the button of an
    /// available, unlocked block is pressed.
    /// </summary>
    private int toolbarInt = 0;
    
    private int resolutionToolbarInt = 0;
    /// <summary>
    /// Screen.resolutions, read once in Init. The options window offers the entries at the middle
    /// index and the last index, next to a fixed 800x600.
    /// </summary>
    private Resolution[] resolutions;
    private string[] resolutionsToolbarStrings;
	
	/// <summary>
	/// True while windowAnimMultipler is above showContentSizeLimit. CheckWindowSize sets it in
	/// Update and Show clears it. Every window function draws its content only while it is true.
	/// </summary>
	private bool windowAlreadyShowed;
	
	private string currentTutorial = string.Empty;
	/// <summary>
	/// The level-end and bonus windows set this to true; the failure windows and the menu's home
	/// button set it to false.
	/// </summary>
	public bool levelFinished = false;

	private bool nextWindowCalled;
	
	/// <summary>
	/// Number of LateUpdate calls left that reset the grid. A resolution change inside a level sets
	/// it to 2, so the grid is reset on two successive frames.
	/// </summary>
	private int resolutionChanged;
	
	public GUIStyle centerText;
	public GUIStyle windowText;
	public GUIStyle dropsButtonActive;
	
	public bool readyForCheckWindow;
	 
	public Rect wrongAnimRect;
	/// <summary>
	/// -1 marks the wrong-press pulse as idle. StartWrongAnim sets it to 0, and WrongAnim advances
	/// it until it passes wrongAnimLength (0.3 seconds).
	/// </summary>
	public float wrongAnimTime = -1;
	private float wrongAnimLength = 0.3f;
	
	public Rect shrinkAnimRect;
	/// <summary>
	/// The same idle marker for the shrink effect, which lasts shrinkAnimLength (0.1 seconds).
	/// </summary>
	public float shrinkAnimTime = -1;
	private float shrinkAnimLength = 0.1f;
	
	/// <summary>
	/// The Grid on the object named GameField. Init looks it up, and Update retries while it is
	/// null, except in MainMenu and, for Update, in GameCompleted.
	/// </summary>
	public Grid grid;
	public GUIStyle whiteTextInCenter;
	
	/// <summary>
	/// A copy of controller.pictureInCenter whose text colour is at half alpha. It is used to lay
	/// the limited-edition sprite over toolbar buttons.
	/// </summary>
	private GUIStyle transparentPicture;
	
	
	/// <summary>
	/// Unity calls this once before the first Update. The setup lives in Init so that Close and
	/// Show can run it themselves when they are reached before Start.
	/// </summary>
	public virtual void Start()
	{
		Init();
	}
	
	/// <summary>
	/// Reads the ControllerScript and the Animator from this GameObject, builds the derived styles
	/// and captures Screen.resolutions. It can run more than once (from Start, Close and Show), and
	/// each run creates the copied styles again, so changes made to the earlier copies are lost.
	/// </summary>
	public virtual void Init()
	{
		controller = (ControllerScript)this.gameObject.GetComponent(typeof(ControllerScript));
		// A new GUIStyle copy, so centring it leaves controller.whiteText aligned as it was.
		whiteTextInCenter = new GUIStyle(controller.whiteText);
		whiteTextInCenter.alignment = TextAnchor.MiddleCenter;
		
		soundManager = controller.soundManager;
		
		dropsWindow = controller.dropsWindow;
        // A copy of dropsButton whose normal state is replaced by its hover state. This makes the
        // selected toolbar tab and the last-played level look permanently hovered.
        dropsButtonActive = new GUIStyle(controller.dropsButton);
        dropsButtonActive.normal = dropsButtonActive.hover;
		SetTextParameters();
        
        resolutions = Screen.resolutions;
        
        resolutionsToolbarStrings = new string[resolutions.Length];
        for (int t = 0; t < resolutions.Length -1; t ++)
        resolutionsToolbarStrings[t] = string.Empty + resolutions[t].width+"x"+resolutions[t].height;
		
		animator = (Animator)this.gameObject.GetComponent(typeof(Animator));
		
		// The main menu has no playing field. In the other scenes this looks for an object named
		// GameField that carries a Grid.
		if (Application.loadedLevelName != "MainMenu")
		grid = (Grid)GameObject.Find("GameField").GetComponent(typeof(Grid));
		
		// Only the alpha of the copy's text colour is lowered, so the shared pictureInCenter style
		// stays opaque.
		transparentPicture = new GUIStyle(controller.pictureInCenter);
		Color guiColor = transparentPicture.normal.textColor;
		guiColor.a = 0.5f;

		transparentPicture.normal.textColor = guiColor;
		
		// Six pixels of padding on every side keep icons drawn with this style away from the edges
		// of their label rects.
		pictureWithBorder.padding = new RectOffset(6, 6, 6, 6);
	}
	 

	/// <summary>
	/// Takes the shared text and button styles from the controller by reference, then sets the
	/// font, a white colour and centring on centerText.
	/// </summary>
	public virtual void SetTextParameters()
	{
		redText = controller.redText;
		greenText = controller.greenText;
		whiteText = controller.whiteText;
		bigLetters = controller.bigLetters;
		fatButton = controller.fatButton;
		
		centerText.font = buttonFont;
		centerText.normal.textColor = Color.white; 
        // windowText now refers to the same GUIStyle object as centerText, so the centring on the
        // next line applies to both.
        windowText = centerText;
        centerText.alignment = TextAnchor.MiddleCenter;
	}
	
	/// <summary>
	/// Clearing windowName makes the next OnGUI pass take the empty case and unpause the game.
	/// Close also sets controller.lockCounter to 2, resets the bonus total, plays the close sound
	/// and sets the Animator's Show flag to false. Window functions call it before loading a level,
	/// or just before Show when swapping windows.
	/// </summary>
	public virtual void Close()
	{
		controller.lockCounter = 2;
		currentWindowAnimTime = 0;
		windowName = string.Empty;
		totalBonus = 0;
		
		// A null soundManager means Init has not run yet, so it runs here before the sound is
		// played.
		if (soundManager == null)
		Init();

		soundManager.PlaySound("close_window");
		
		animator.SetBool("Show", false);
	}
	
	/// <summary>
	/// Opens a window by name. The name must match one of the OnGUI switch cases; otherwise OnGUI
	/// prints an error and unpauses the game.
	/// </summary>
	public virtual void Show(string window)
	{
		if (soundManager == null)
		Init();
		
		currentWindowAnimTime = 0;
		windowName = window;
		
		
		soundManager.PlaySound("show_window");
		
		animator.SetBool("Show", true);
		
		// Cleared so that nothing more of the new window is drawn in the current GUI pass. The
		// next Update sets it again from windowAnimMultipler.
		windowAlreadyShowed = false;
	}
	
	/// <summary>
	/// A coroutine, so it does nothing unless started with StartCoroutine. It closes the current
	/// window, waits, then shows the given one, printing Time.time at each step. Both delays are 0
	/// here.
	/// </summary>
	public virtual IEnumerator ShowNextWindow(string window)
	{
		float showDelay;
		float closeDelay;
		
		showDelay = 0;
		closeDelay = 0;

		print("show next window:" + Time.time);
		yield return new WaitForSeconds(closeDelay);
		print("close previous" + Time.time);
		Close();
		
		yield return new WaitForSeconds(showDelay);
		print("show next" + Time.time);
		nextWindowCalled = false;
		Show(window);
	}
	
	/// <summary>
	/// Unity calls this several times per frame, once per GUI event, so everything here, PauseGame
	/// included, repeats on each pass. Nothing is drawn while controller.loading is true. Every
	/// modal window uses window id 0, so only one can be open at a time. The flight overlay uses id
	/// 666 and is drawn regardless of windowName.
	/// </summary>
	public virtual void OnGUI()
	{
		if (controller.loading == false)
		{
			// A screen-sized invisible window, so the ball's rect can be given in screen
			// coordinates and reach anywhere on screen.
			if (mushroomFly == true)
			GUI.Window(666,new Rect(0,0,Screen.width,Screen.height),id => FlyingMushrooms(),string.Empty,invisibleWindow);
			
            if (windowName != string.Empty)
            {
				// The rect is sized before the switch so that the window functions use this pass's
				// size.
				SetWindowRect();
                controller.PauseGame();
            }
            switch (windowName)
            {
                case "MenuSplash":
                    currentWindowTitle = controller.LoadMessage("menu");
                    GUI.Window(0, windowRect, MenuSplash, currentWindowTitleToShow, dropsWindow);
                    break;
                case "CheatSplash":
                    currentWindowTitle = controller.LoadMessage("menu");
                    GUI.Window(0, windowRect, CheatSplash, currentWindowTitleToShow, dropsWindow);
                    break;
				case "LimitedSplash":
					currentWindowTitle = controller.LoadMessage("limited_edition");
                    GUI.Window(0, windowRect, LimitedSplash, currentWindowTitleToShow, dropsWindow);
                    break;
                case "OptionsSplash":
                    currentWindowTitle = controller.LoadMessage("options");
                    GUI.Window(0, windowRect, OptionsSplash, currentWindowTitleToShow, dropsWindow);
                    break;
                case "AllAchievementsWindow":
                    currentWindowTitle = controller.LoadMessage("all_achievements");
                    GUI.Window(0, bigWindowRect, AllAchievementsWindow, currentWindowTitleToShow, dropsWindow);
                    break;
				case "GotAchievementWindow":
					currentWindowTitle = controller.LoadMessage("got_achieve");
                    GUI.Window(0, windowRect, GotAchievementWindow, currentWindowTitleToShow, dropsWindow);
					break;
				case "LevelEndedWindow":
					currentWindowTitle = controller.LoadMessage("level_completed");
					GUI.Window(0, windowRect, LevelEndedWindow, currentWindowTitleToShow, dropsWindow);
					break;
				case "RememberAboutSolutionSplash":
					currentWindowTitle = controller.LoadMessage("level_failed");
					GUI.Window(0, windowRect, RememberAboutSolutionSplash, currentWindowTitleToShow, dropsWindow);
					break;
				case "RandomLevelFinishedWindow":
					currentWindowTitle = controller.LoadMessage("random_level_end");
					GUI.Window(0, windowRect, RandomLevelFinishedWindow, currentWindowTitleToShow, dropsWindow);
					break;
            	case "LevelFailedWindow":
					currentWindowTitle = controller.LoadMessage("level_failed");
					GUI.Window(0, windowRect, LevelFailedWindow, currentWindowTitleToShow, dropsWindow);
					break;
				case "SelectLevelSplash":
                    currentWindowTitle = string.Empty;
                    // Level select uses the big rect and gets an empty title.
                    GUI.Window(0, bigWindowRect, SelectLevelSplash, currentWindowTitleToShow, dropsWindow);
                    break;
				case "BetterThanEnemyBonus":
					currentWindowTitle = controller.LoadMessage("better_than_enemy_bonus");
					GUI.Window(0, windowRect, BetterThanEnemyBonus, currentWindowTitleToShow, dropsWindow);
					break;
				case "SavedEnergyBonus":
					currentWindowTitle = controller.LoadMessage("saved_energy_bonus");
					GUI.Window(0, windowRect, SavedEnergyBonus, currentWindowTitleToShow, dropsWindow);
					break;
				case "AvaliableLevelsCompleted":
					currentWindowTitle = controller.LoadMessage("avaliable_levels_completed");
					GUI.Window(0, windowRect, AvaliableLevelsCompleted, currentWindowTitleToShow, dropsWindow);
					break;
				case "NotEnoughStars":
					currentWindowTitle = controller.LoadMessage("not_enough_stars");
					GUI.Window(0, windowRect, NotEnoughStars, currentWindowTitleToShow, dropsWindow);
					break;
				case "ExitLimited":
					currentWindowTitle = controller.LoadMessage("exit_limited");
					GUI.Window(0, windowRect, ExitLimited, currentWindowTitleToShow, dropsWindow);
					break;
				// No window is open, so the game is unpaused on every pass.
				case "":
					controller.UnPauseGame();
					break;
                default:
                    print("ERROR: unknown window asked to show - ID "+windowName);
					controller.UnPauseGame();
                    break;
            }
        }
	}
	
	/// <summary>
	/// The three timers advance before CheckWindowSize. While grid is null in a level scene, the
	/// lookup is retried every frame.
	/// </summary>
	public virtual void Update()
	{
		WrongAnim();
		ShrinkAnim();
		ProcessMushroomFly();
		CheckWindowSize();
		
		if (grid == null)
		if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "GameCompleted")
		grid = (Grid)GameObject.Find("GameField").GetComponent(typeof(Grid));
	}
	
	/// <summary>
	/// Counts resolutionChanged down and resets the grid once per frame. The value 2 set by the
	/// options window therefore gives two resets. This uses grid, which is only looked up outside
	/// the main menu.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (resolutionChanged > 0)
		{
			resolutionChanged--;
			grid.ResetGrid();
		}
	}
	
	public virtual void ShowTutorialWindow(Rect rect, Texture pic, string id)
	{
		
	}
	
	/// <summary>
	/// Compares the grow factor with the limit once per frame. With the default limit of 0.5, a
	/// factor of 0.6 shows the content and title, and 0.4 hides both.
	/// </summary>
	private void CheckWindowSize()
	{
		if (windowAnimMultipler > showContentSizeLimit)
		{
			windowAlreadyShowed = true;
			currentWindowTitleToShow = currentWindowTitle;
			return;
		}
		
		
		windowAlreadyShowed = false;
		currentWindowTitleToShow = string.Empty;
	}

	private void WrongAnim()
	{
		// The else below pairs with the inner test. An idle timer of -1 skips everything, a
		// running timer grows or shrinks the rect, and a timer past 0.3 seconds goes back to -1
		// with a zero rect.
		if (wrongAnimTime != -1)
		if (wrongAnimTime < wrongAnimLength)
		{
			wrongAnimTime += Time.deltaTime;
			
			// For the first 0.15 seconds the rect grows by one pixel on every side per frame, then
			// shrinks the same way. At a steady frame rate it ends near its starting size before
			// being zeroed.
			if (wrongAnimTime < wrongAnimLength/2)
			wrongAnimRect = IncreaseRect(wrongAnimRect);
			else
			wrongAnimRect = DecreaseRect(wrongAnimRect);
		}
		else
		{
			wrongAnimTime = -1;
			wrongAnimRect = new Rect(0,0,0,0);
		}
	}
	
	/// <summary>
	/// Rect is a struct, so the argument is a copy. The copy is grown by one pixel on each side
	/// around the same centre; for example (10,10,20,20) becomes (9,9,22,22).
	/// </summary>
	private Rect IncreaseRect(Rect currentRect)
	{
		currentRect.x = currentRect.x - 1;
		currentRect.y = currentRect.y -1;
		
		currentRect.width = currentRect.width + 2;
		currentRect.height = currentRect.height + 2;
		
		return currentRect;
	}
	
	/// <summary>
	/// The inverse step: (9,9,22,22) becomes (10,10,20,20).
	/// </summary>
	private Rect DecreaseRect(Rect currentRect)
	{
		currentRect.x = currentRect.x + 1;
		currentRect.y = currentRect.y +1;
		
		currentRect.width = currentRect.width - 2;
		currentRect.height = currentRect.height - 2;
		
		return currentRect;
	}
	
	/// <summary>
	/// Restarts the pulse from 0 on whatever wrongAnimRect currently holds.
	/// </summary>
	public virtual void StartWrongAnim()
	{
		wrongAnimTime = 0;
	}
	
	/// <summary>
	/// Two DecreaseRect calls per frame take two pixels off each side, so width and height each
	/// lose 4 pixels a frame. At 60 frames a second, the 0.1 seconds last about six frames, roughly
	/// 24 pixels.
	/// </summary>
	private void ShrinkAnim()
	{
		if (shrinkAnimTime != -1)
		if (shrinkAnimTime < shrinkAnimLength)
		{
			shrinkAnimTime += Time.deltaTime;
			
			shrinkAnimRect = DecreaseRect(shrinkAnimRect);
			shrinkAnimRect = DecreaseRect(shrinkAnimRect);
		}
		else
		{
			shrinkAnimTime = -1;
			shrinkAnimRect = new Rect(0,0,0,0);
		}
	}
	
	public virtual void StartShrinkAnim()
	{
		shrinkAnimTime = 0;
	}
	
	/// <summary>
	/// The small window is half the screen on each axis. It is three quarters wide on a screen
	/// under 900 wide and three quarters high on a screen under 700 high. It is then scaled by
	/// windowAnimMultipler and centred. For example, 1280x800 at factor 1 gives (320,200,640,400),
	/// and 800x600 gives 600x450 at (100,75).
	/// </summary>
	private void SetWindowRect()
	{
		int horRatio = 2;
		int verRatio = 2;
		
		bigWindowRect = new Rect(20,20,Screen.width-40,Screen.height-40);
		
		
		int height = Screen.height/verRatio;
		int width = Screen.width/horRatio;
		
		if(Screen.width<900)
		width = (int)(Screen.width*0.75F);
		
		if(Screen.height<700)
		height = (int)(Screen.height*0.75F);
		
		// Scaling comes after the base size and before centring, so the window grows and shrinks
		// about the centre of the screen.
		height = (int)(height*windowAnimMultipler);
		width = (int)(width*windowAnimMultipler);
		
		int x = Screen.width - width;
		x = x / 2;
		
		int y = Screen.height - height;
		y = y / 2;
		
		windowRect = new Rect(x,y,width,height);
		
		// On very narrow screens the side margins are cut to a third and the width fills the rest.
		// Very short screens get the same treatment vertically.
		if (Screen.width < 640)
		{
			// For example, on a 600x400 screen at factor 1 the window starts as 450x300 at
			// (75,50). Here x becomes 25 and the width 550; below, y becomes about 16.7 and the
			// height about 366.7.
			windowRect.x = windowRect.x/3;
			windowRect.width = Screen.width - windowRect.x*2;
		}
		
		if (Screen.height < 480)
		{
			windowRect.y = windowRect.y/3;
			windowRect.height = Screen.height - windowRect.y*2;
		}
	}

	/// <summary>
	/// Splits the part of the big window below bigWindowTopOffset into cells. The width is divided
	/// by the column count; the height is divided into one share per achievement, then multiplied
	/// by rows. Values come back in this order: cell width, cell height, picture height, picture
	/// width, text width, text height, description width, description height. For a 1280x800 screen
	/// with 3 columns, rows 3 and 18 achievements, cells are about 413x113. Pictures are 113 by 85,
	/// text is 328 wide and 28 high, and descriptions are 85 high.
	/// </summary>
	private int[] BigWindowCalculator(int items, int columns, int rows)
	{
		Rect winRect = bigWindowRect;
		winRect.height -= bigWindowTopOffset;
		
		float cellWidth = winRect.width/columns;
		float cellHeight = (winRect.height/Achievements.achievementsData.achievements.Count)*(rows);
		
		float picWidth = cellHeight;
		float picHeight = (picWidth/4)*3;
		
		float textWidth = cellWidth - picHeight;
		float textHeight = (cellHeight/4);
		
		float descriptionWidth = textWidth;
		float descriptionHeight = cellHeight - textHeight;

		return new int[]{
						(int)cellWidth,
		 				(int)cellHeight,
						(int)picHeight, 
						(int)picWidth,
						(int)textWidth,
						(int)textHeight,
						(int)descriptionWidth,
						(int)descriptionHeight
						};
	}
	
	/// <summary>
	/// Places buttons on a grid inside windowRect, using 1-based column and row numbers, below a
	/// 100-pixel strip left for text. Each row gives up a fifth of its share as a vertical gap, and
	/// each column a tenth of its share as a horizontal gap, half of which becomes the left margin.
	/// For a 640x400 window, GetButtonRect(3,2,1,1) has height 240 at y 100 and width 192 at x 224.
	/// </summary>
	private Rect GetButtonRect(int buttonCountHor,int buttonNumberHor ,int buttonCountVer, int buttonNumberVer)
	{
		int buttonAreaHeightOffset = 100;
		
		float height = windowRect.height - buttonAreaHeightOffset;
		height = height / buttonCountVer;
		float heightSpace = height / 5;
		height -= heightSpace;
		
		// Converts the row number to a 0-based index.
		buttonNumberVer -= 1;
		
		float y = height - heightSpace;
		y = height * (buttonNumberVer);
		// Each row starts its own height plus half a gap below the previous one. In a two-row
		// layout of a 400-high window, row 2 starts at 100 + 120 + 15 = 235.
		float y1 = (heightSpace / 2) * buttonNumberVer;
		y = y + buttonAreaHeightOffset + y1;
		
		float width = windowRect.width/buttonCountHor;
		float widthSpace = width / 10;
		width-= widthSpace;
		
		buttonNumberHor -= 1;
		
		float x = (width* (buttonNumberHor));
		float x1 = widthSpace * (buttonNumberHor);
		widthSpace = widthSpace / 2;
		x = x + x1 + widthSpace;
		
		return new Rect(x,y,width,height);
	}
	
	/// <summary>
	/// Returns controller.whiteText itself, not a copy, with its font size set to a sixteenth of
	/// the window height; a height of 400 gives 25. Every later label using that style keeps this
	/// size until something sets it again.
	/// </summary>
	private GUIStyle SetFontStyle()
	{
		GUIStyle style = controller.whiteText;
		
		style.fontSize = (int)windowRect.height/16;
		
		return style;
	}
	
	/// <summary>
	/// A single row of three buttons. Home and next record a finished random level, and restart
	/// records a restart. Each button closes the window, starts the fader and resets level data
	/// before the controller loads the next scene.
	/// </summary>
	private void RandomLevelFinishedWindow(int windowID)
	{
		levelFinished = true;
		
		if (windowAlreadyShowed)
		{
			// home button
			if (GUI.Button(GetButtonRect(3,1,1,1), homeIcon, controller.dropsButton))
			{
				StatisticManager.FinishRandomLevel();

				Close();
				
				controller.fader = true;

				controller.ResetLevelData();
				controller.LoadMainMenu();
			}
			
			// restart button
			if (GUI.Button(GetButtonRect(3,2,1,1), restartIcon, controller.dropsButton))
			{
				StatisticManager.RestartRandomLevel();

				Close();
				
				controller.fader = true;
				
				controller.ResetLevelData();
				controller.RestartRandomLevel();
			}
		
			// next button
			if (GUI.Button(GetButtonRect(3,3,1,1), nextIcon, controller.dropsButton))
			{
				StatisticManager.FinishRandomLevel();

				Close();
				
				controller.fader = true;
				
				controller.ResetLevelData();
				controller.LoadNextRandomLevel();
			}
		}

	}
	
	/// <summary>
	/// Window callback for id 666; the lambda in OnGUI drops the id argument.
	/// </summary>
	private void FlyingMushrooms()
	{
		DrawMushroomInFly();
	}
	
	/// <summary>
	/// Places the ball between controller.lastGuiEnergyRect and a target cell inside windowRect.
	/// The target is a third of the window's width and half its height, shifted right by that third
	/// and down by four fifths of that half. For windowRect (320,200,640,400) the target is 213x200
	/// at (533,360). With factors (0.5,0.5) and the counter at (10,10,50,50), the ball is drawn at
	/// about (272,185).
	/// </summary>
	private void DrawMushroomInFly()
	{
		// positions
		Rect oldPos = controller.lastGuiEnergyRect;
		Rect newPos = windowRect;
		
		newPos.width /= 3;
		newPos.height /= 2;
		
		newPos.x += newPos.width;
		newPos.y += (newPos.height / 5 )* 4;
		
		newPos.x = newPos.x - oldPos.x;
		newPos.y = newPos.y - oldPos.y;
		newPos.width = newPos.width - oldPos.width;
		newPos.height = newPos.height - oldPos.height;
		newPos.x = newPos.x * mushroomFlyPosMultipler.x;
		newPos.y = newPos.y * mushroomFlyPosMultipler.y;
		newPos.width = newPos.width * mushroomFlyPosMultipler.x;
		newPos.height = newPos.height * mushroomFlyPosMultipler.y;

		Rect flyPos = new Rect(oldPos.x+newPos.x,oldPos.y+newPos.y,oldPos.width+newPos.width,oldPos.height+newPos.height);
		
		GUI.DrawTexture(flyPos,controller.energyBallPicture, ScaleMode.ScaleToFit, true);
	}
	
	/// <summary>
	/// Launches one ball per mushroomFlyTime. When the timer has passed the limit and balls remain,
	/// it fires the Animator's "flyStart" trigger, restarts the timer and pays out one ball. With
	/// none left it stops the flight. If the count falls by one per launch, three balls on a first
	/// run go at 0, 0.66 and 1.32 seconds.
	/// </summary>
	private void ProcessMushroomFly()
	{
		if (mushroomFly == true)
		{
			if(currentMushroomFlyTime<mushroomFlyTime)
			{
				currentMushroomFlyTime += Time.deltaTime;
			}
			else
			{
				if (mushroomsLeftToFly>0)
				{
					Animator anim = (Animator)this.gameObject.GetComponent(typeof(Animator));
				
					anim.SetTrigger("flyStart");
					currentMushroomFlyTime = 0;
					MushroomFlyAway();
					mushroomsLeftToFly--;
				}
				else
				{
					currentMushroomFlyTime = 0;
					mushroomFly = false;
				}
			}
		}
	}

	/// <summary>
	/// Pays out one ball: it takes one energy from the controller and calls
	/// Achievements.SavedEnergy. It then adds controller.savedErgBonus to both totalBonus and the
	/// score, and plays the bonus sound.
	/// </summary>
	private void MushroomFlyAway()
	{
		controller.LoseEnergy(1);
		Achievements.SavedEnergy();
					
		totalBonus += controller.savedErgBonus;
					
		controller.ChangeScore(controller.savedErgBonus);
		
		soundManager.PlaySound("get_saved_energy_bonus");
	}
	
	/// <summary>
	/// Closes at once in the scene with build index 0. Elsewhere it starts the flight and shows the
	/// running total while energy remains or balls are still flying. Once energy is 0 and the
	/// flight is over, it calls controller.CheckForBonuses on every pass while this window stays
	/// open.
	/// </summary>
	private void SavedEnergyBonus(int windowID)
	{
		if (Application.loadedLevel != 0)
		{
			levelFinished = true;
			
			if (controller.currentEnergy>0 || mushroomFly == true)
			{
				if (windowAlreadyShowed)
				{
					mushroomFly = true;
					// Re-read from controller.currentEnergy on every GUI pass, so the count that
					// ProcessMushroomFly works down follows the controller's energy value.
					mushroomsLeftToFly = controller.currentEnergy;
					GUI.Label(GetButtonRect(2,2,1,1), "+ "+totalBonus,bigLetters);
				}
			}
			else
			controller.CheckForBonuses();
		}
		else
		Close();
	}
	
	/// <summary>
	/// While the player's collected count is above the enemy's, one point of the difference is
	/// converted each second. The player's count drops by one, and betterThanEnemyBonus is added to
	/// the score and to totalBonus. With 5 against 2 there are three conversions, after which the
	/// counts are equal and the window calls controller.CheckForBonuses instead.
	/// </summary>
	private void BetterThanEnemyBonus(int windowID)
	{
		levelFinished = true;
		
		
		Rect rect;
		float scale;
		if (controller.ergsCollectedOnLevel>controller.ergsCollectedOnLevelEnemy)
		{
			if (windowAlreadyShowed)
			{
				GUI.Label(GetButtonRect(3,1,1,1), " "+controller.ergsCollectedOnLevel+"/"+controller.ergsCollectedOnLevelEnemy,bigLetters);
				// OnGUI runs for several events a frame; the timer moves once, on the repaint.
				if (Event.current.type == EventType.Repaint) curSplashAnimTime += Time.deltaTime;
				if (curSplashAnimTime > splashAnimTime)
				{
					curSplashAnimTime = 0;
					// Random.Range with int arguments excludes the upper bound, so the index lies
					// between 0 and ballPicture.Length - 1.
					curPictureNumber = (int)Mathf.Floor(Random.Range(0,controller.ballPicture.Length));
					
					controller.ergsCollectedOnLevel --;
					controller.ChangeScore(controller.betterThanEnemyBonus);
					totalBonus += controller.betterThanEnemyBonus;
					soundManager.PlaySound("get_saved_energy_bonus");
				}
				
				rect = GetButtonRect(3,2,2,2);
				// The drop picture grows with the timer from half size to full size. Halfway
				// through the second the scale is 0.5/2 + 0.5 = 0.75.
				scale = curSplashAnimTime / splashAnimTime;
				scale /= 2;
				scale += 0.5F;
				rect.height = rect.height*scale;
				rect.width = rect.width*scale;

				GUI.Label(rect,dropPicture);
				
				GUI.Label(GetButtonRect(3,3,1,1), "+ "+totalBonus,bigLetters);
			}
		}
		else
		controller.CheckForBonuses();
	}
	
	/// <summary>
	/// A random level is sent on to RandomLevelFinishedWindow by Close followed by Show. Otherwise
	/// both buttons record the finish and save level data before loading the next level or the main
	/// menu.
	/// </summary>
	private void LevelEndedWindow(int windowID)
	{
		levelFinished = true;
		
		if (controller.randomLevel == true)
		{
			Close();
			
			Show("RandomLevelFinishedWindow");
		}
		else
		if (windowAlreadyShowed)
		{
			if (GUI.Button(GetButtonRect(2,2,1,1), nextIcon, controller.dropsButton))
			{
				StatisticManager.FinishLevel();
				
				Close();
				controller.fader = true;
				controller.SaveLevelData();
				controller.LoadNextLevel();
			}
			
			if (GUI.Button(GetButtonRect(2,1,1,1), homeIcon, controller.dropsButton))
			{
				StatisticManager.FinishLevel();
				
				Close();
				
				controller.fader = true;
				controller.SaveLevelData();
				controller.LoadMainMenu();
			}
		}
	}
	
	/// <summary>
	/// The top half holds the reminder text; the lower row holds home, restart and solution.
	/// Restart and home record a failure and reset level data before loading.
	/// </summary>
	private void RememberAboutSolutionSplash(int windowID)
	{
		levelFinished = false;
		
		if (windowAlreadyShowed)
		{
			GUI.Label(GetButtonRect(1,1,2,1), controller.LoadMessage("solution_reminder"), SetFontStyle());
			
			if (GUI.Button(GetButtonRect(3,2,2,2), restartIcon, controller.dropsButton))
			{
				StatisticManager.FailLevel();
				
				Close();
				
				controller.fader = true;
				
				controller.ResetLevelData();
				controller.RestartLevel();
			}
			
			// home button
			if (GUI.Button(GetButtonRect(3,1,2,2), homeIcon, controller.dropsButton))
			{
				StatisticManager.FailLevel();
				
				Close();
				
				controller.fader = true;
				
				controller.ResetLevelData();
				controller.LoadMainMenu();
			}
			
			if (GUI.Button(GetButtonRect(3,3,2,2), new GUIContent(solutionIcon, controller.LoadMessage("play_solution")), controller.dropsButton))
			{
				Close();
			
				controller.fader = true;
				
				// Premium players restart the level with resetForSolution set. Other players get
				// LimitedSplash instead, opened right after Close in the same pass.
				if (controller.premium == true)
				{
					controller.resetForSolution = true;
					controller.ResetLevelData();
					controller.RestartLevel();
				}
				else
				Show("LimitedSplash");
			}
			
			// Drawn after the button and over the same rect, so the limited-edition sprite lies on
			// top of the solution icon.
			if (controller.premium != true)
			GUI.Label(GetButtonRect(3,3,2,2), controller.limitedEditionSprite.texture, controller.pictureInCenter);
		}
	}
	
	/// <summary>
	/// Two buttons, home on the left and restart on the right. Both record a failure and reset
	/// level data before loading.
	/// </summary>
	private void LevelFailedWindow(int windowID)
	{
		levelFinished = false;
		
		if (windowAlreadyShowed)
		{
			
			
			// restart button
			if (GUI.Button(GetButtonRect(2,2,1,1), restartIcon, controller.dropsButton))
			{
				StatisticManager.FailLevel();
				
				Close();
				
				controller.fader = true;
				
				controller.ResetLevelData();
				controller.RestartLevel();
			}
			
			// home button
			if (GUI.Button(GetButtonRect(2,1,1,1), homeIcon, controller.dropsButton))
			{
				StatisticManager.FailLevel();
				
				Close();
				
				controller.fader = true;
				
				controller.ResetLevelData();
				controller.LoadMainMenu();
			}
		}
	}
	
	/// <summary>
	/// Shows the first entry of AchievementController.achievesToShow, so that list must not be
	/// empty while this window is open. Both buttons remove the entry. The achievements button then
	/// opens the full list. The other button goes through CloseAchievementsWindow, which shows the
	/// next queued achievement or returns to play.
	/// </summary>
	private void GotAchievementWindow(int windowID)
	{
		if (windowAlreadyShowed)
		{
			string stringToShow = string.Empty+AchievementController.achievesToShow[0].name+" - "+AchievementController.achievesToShow[0].description;
			
			// The text starts at the left of a full-width cell and spans twice the width of a
			// third-width cell in the top half.
			GUI.Label(new Rect(GetButtonRect(1,1,2,1).x,GetButtonRect(1,1,2,1).y,GetButtonRect(3,2,2,1).width*2,GetButtonRect(3,2,2,1).height), stringToShow, SetFontStyle());

			GUI.Label(GetButtonRect(3,3,1,1), achievePicture,controller.pictureInCenter);
			
		 	if (GUI.Button(GetButtonRect(3,1,2,2), achieveIcon, controller.dropsButton))
                {
                    AchievementController.DeleteAchieveFromArray();
                    Close();
					Show("AllAchievementsWindow");
                }
			
			string textToShow = null;
			Texture picToShow = null;
			
			// With more than one entry queued, the button shows the next icon; otherwise it shows
			// the ok icon.
			if (AchievementController.achievesToShow.Count>1)
			{
				textToShow = controller.LoadMessage("next");
				picToShow = nextIcon;
			}
			else
			{
				textToShow = controller.LoadMessage("ok");
				picToShow = okIcon;
			}
			
		 	if (GUI.Button(GetButtonRect(3,2,2,2), picToShow, controller.dropsButton))
                {
                    AchievementController.DeleteAchieveFromArray();
                    CloseAchievementsWindow();
                }
		}
	}
	
	/// <summary>
	/// Three buttons: level select, home and restart. Each one closes the window, starts the fader
	/// and resets level data.
	/// </summary>
	private void NotEnoughStars(int windowID)
	{
		if (windowAlreadyShowed)
		{
			var windowText1 = string.Empty + controller.LoadMessage("not_enough_stars_message");
			GUI.Label(GetButtonRect(1,1,2,1), windowText1, SetFontStyle());

			if (GUI.Button(GetButtonRect(3,1,2,2), controller.LoadMessage("select_level"), controller.dropsButton))
			{ 
				Close();
				controller.fader = true;
				controller.ResetLevelData();
				controller.LoadMainMenu();
				// Show runs after LoadMainMenu in the same pass, so windowName ends up as
				// SelectLevelSplash.
				Show("SelectLevelSplash");
			}

			if (GUI.Button(GetButtonRect(3,2,2,2), homeIcon, controller.dropsButton))
			{ 
				Close();
				controller.fader = true;
				controller.ResetLevelData();
				controller.LoadMainMenu();
			}
			
			if (GUI.Button(GetButtonRect(3,3,2,2), restartIcon, controller.dropsButton))
			{ 
				Close();
				controller.fader = true;
				controller.ResetLevelData();
				controller.RestartLevel();
			}
		}
	}
	
	/// <summary>
	/// The text lists five premium features above a single full-width button. The premium button
	/// and the 40-pixel cancel button near the top right both save level data and load the main
	/// menu.
	/// </summary>
	private void AvaliableLevelsCompleted(int windowID)
	{
		if (windowAlreadyShowed)
		{
			var windowText = string.Empty + controller.LoadMessage("avaliable_levels_completed_message") +
										"\n" + controller.LoadMessage("premium_feature_1") +
										"\n" + controller.LoadMessage("premium_feature_2") +
										"\n" + controller.LoadMessage("premium_feature_3") +
										"\n" + controller.LoadMessage("premium_feature_4") +
										"\n" + controller.LoadMessage("premium_feature_5");
			GUI.Label(GetButtonRect(1,1,2,1), windowText, SetFontStyle());
			
			if (GUI.Button(GetButtonRect(1,1,2,2), controller.LoadMessage("get_premium"), controller.dropsButton))
			{ 
				controller.fader = true;
				controller.GetPremium();
				controller.SaveLevelData();
				controller.LoadMainMenu();
				Close();
			}
			
			// A window-relative rect, 60 pixels in from the right edge and 4 down from the top.
			if (GUI.Button(new Rect(windowRect.width-60,4,40,40), controller.cancelPicture.texture, controller.dropsButton))
			{ 
				Close();
				controller.fader = true;
				controller.SaveLevelData();
				controller.LoadMainMenu();
			}
		}
	}
	
	/// <summary>
	/// The same layout with three features. Getting premium resets level data and loads the main
	/// menu, while cancel only closes the window and unpauses.
	/// </summary>
	private void LimitedSplash(int windowID)
	{
		if (windowAlreadyShowed)
		{
			var windowText = string.Empty + controller.LoadMessage("limited_text") +
										"\n" + controller.LoadMessage("premium_feature_1") +
										"\n" + controller.LoadMessage("premium_feature_2") +
										"\n" + controller.LoadMessage("premium_feature_3");
			GUI.Label(GetButtonRect(1,1,2,1), windowText, SetFontStyle());
			
			if (GUI.Button(GetButtonRect(1,1,2,2), controller.LoadMessage("get_premium"), controller.dropsButton))
			{ 
				controller.fader = true;
				controller.GetPremium();
				controller.ResetLevelData();
				controller.LoadMainMenu();
				Close();
			}
			
			if (GUI.Button(new Rect(windowRect.width-60,4,40,40), controller.cancelPicture.texture, controller.dropsButton))
			{ 
				Close();
				controller.UnPauseGame();

			}
		}
	}
	
	/// <summary>
	/// Exit closes the window and quits the application; cancel only closes the window.
	/// </summary>
	private void ExitLimited(int windowID)
	{
		if (windowAlreadyShowed)
		{
			var windowText = string.Empty + controller.LoadMessage("limited_exit_text")+
										"\n" + controller.LoadMessage("premium_feature_1") +
										"\n" + controller.LoadMessage("premium_feature_2") +
										"\n" + controller.LoadMessage("premium_feature_3") +
										"\n" + controller.LoadMessage("premium_feature_4") +
										"\n" + controller.LoadMessage("premium_feature_5");
			GUI.Label(GetButtonRect(1,1,2,1), windowText, SetFontStyle());
			
			if (GUI.Button(GetButtonRect(1,1,2,2), controller.LoadMessage("exit"), controller.dropsButton))
			{ 
				Close();
				Application.Quit();

			}
			
			if (GUI.Button(new Rect(windowRect.width-60,4,40,40), controller.cancelPicture.texture, controller.dropsButton))
			{ 
				Close();
			}
		}
	}
	
	/// <summary>
	/// Seven full-width rows of direct controller actions. Skip level saves with potentialAward 3
	/// and loads the next level. Adding energy or a bomb leaves the window open; the other buttons
	/// close it.
	/// </summary>
	private void CheatSplash(int windowID)
	{
		

		if (windowAlreadyShowed)
		{
			
		 	if (GUI.Button(GetButtonRect(1,1,7,1), "Skip level"))
				{
					Close();
                	controller.potentialAward = 3;
                	controller.SaveLevelData();
               		controller.LoadNextLevel();
				}
				
			if (GUI.Button(GetButtonRect(1,1,7,2), "Reset achievements"))
				{
					Close();
					Achievements.achievementsData.ResetAchievements();
					controller.SaveGameData();
				}
			
			if (GUI.Button(GetButtonRect(1,1,7,3), "Reset game progress"))
				{
					Close();
					controller.levelsData.ResetLevelsProgress();
				}
				
			if (GUI.Button(GetButtonRect(1,1,7,4), "Clear solution"))
				{
					Close();
					controller.ClearCurrentSolution();
				}
			
			if (GUI.Button(GetButtonRect(1,1,7,5), "Add energy"))
			controller.ChangeEnergy(1);
			
			if (GUI.Button(GetButtonRect(1,1,7,6), "Add bomb"))
			controller.gotBomb = true;

			if (GUI.Button(GetButtonRect(1,1,7,7), "Close"))
				{
					controller.UnPauseGame();
					Close();
				}
		}
	}
	
	/// <summary>
	/// In the RandomLevel scene restartButtonMultipler is 1. That drops the solution button and
	/// spreads the top row over two columns instead of three. The bottom row holds home and
	/// options.
	/// </summary>
	private void MenuSplash(int windowID)
	{
		
		

		if (windowAlreadyShowed)
		{
			var restartButtonMultipler = 0;

			if (Application.loadedLevelName == "RandomLevel")
			restartButtonMultipler = 1; 
			
			// The close button is a square as high as one row of a five-row grid (four rows in
			// random levels), set in from the top right by 30% of its size. For a 640x400 window
			// that is 48 pixels at x 577.6, y 14.4.
			Rect closeButtonRect = GetButtonRect(1,1,5-restartButtonMultipler,5-restartButtonMultipler);
			closeButtonRect.width = closeButtonRect.height;
			closeButtonRect.x = windowRect.width - closeButtonRect.height;
			closeButtonRect.x -= closeButtonRect.width*0.3F;
			closeButtonRect.y = closeButtonRect.height*0.3F;
			
			if (GUI.Button(closeButtonRect, controller.cancelPicture.texture, controller.dropsButton))
				Close();

			// restart button
			if (GUI.Button(GetButtonRect(3-restartButtonMultipler,1,2,1), new GUIContent(restartIcon,controller.LoadMessage("restart")) , controller.dropsButton))
			{ 
				
				// Fixed levels record a failure. Random levels record a restart and are restarted
				// through RestartRandomLevel.
				if (controller.randomLevel == false)
				{
					StatisticManager.FailLevel();
					
					Close();
					controller.fader = true;
					controller.ResetLevelData();
					controller.RestartLevel();
				}
				else
				{
					StatisticManager.RestartRandomLevel();
					
					Close();
					controller.fader = true;
					controller.ResetLevelData();
					controller.RestartRandomLevel();
				}
			}
			
			// achieves button
			if (GUI.Button(GetButtonRect(3-restartButtonMultipler,2,2,1), new GUIContent(achieveIcon, controller.LoadMessage("acievements_button")) , controller.dropsButton))
			{
                Close();
                Show("AllAchievementsWindow");
			}
			
			// solution button for not random levels
			if (Application.loadedLevelName != "RandomLevel")
			{
				if (GUI.Button(GetButtonRect(3-restartButtonMultipler,3,2,1), new GUIContent(solutionIcon, controller.LoadMessage("play_solution")), controller.dropsButton))
				{
					Close();
					
					if (controller.premium == true)
					{
						controller.fader = true;
						controller.resetForSolution = true;
						controller.ResetLevelData();
						controller.RestartLevel();
					}
					else
					Show("LimitedSplash");
				}
				
				if (controller.premium != true)
				GUI.Label(GetButtonRect(3-restartButtonMultipler,3,2,1), controller.limitedEditionSprite.texture, controller.pictureInCenter);
			}
			
			// home button
			if (GUI.Button(GetButtonRect(2,1,2,2), new GUIContent(homeIcon, controller.LoadMessage("menu")), controller.dropsButton))
			{
                Close();
                controller.fader = true;
                levelFinished = false;
                
                controller.ResetLevelData();
				
				// Stores the current level's address, whose x the level select reads as the block
				// and whose y as the index, so the last played level is highlighted there.
				controller.lastPlayedLevel = controller.levelsData.FindLevelAdress(Application.loadedLevelName);
				
				controller.LoadMainMenu();
			}
			
			// options button
			if (GUI.Button(GetButtonRect(2,2,2,2), new GUIContent(optionsIcon, controller.LoadMessage("options")), controller.dropsButton))
			{
				Close();
				Show("OptionsSplash");
			}
		}
		
	}
	
	/// <summary>
	/// The sound and music rows use a ten-row grid for labels and sliders, and a five-row grid for
	/// the off buttons, toggles and resolution buttons. Closing the window also saves the options
	/// through the controller.
	/// </summary>
	private void OptionsSplash(int windowID)
	{
		if (windowAlreadyShowed)
		{
			Rect closeButtonRect = GetButtonRect(1,1,5,5);
			closeButtonRect.width = closeButtonRect.height;
			closeButtonRect.x = windowRect.width - closeButtonRect.height;
			closeButtonRect.x -= closeButtonRect.width*0.3F;
			closeButtonRect.y = closeButtonRect.height*0.3F;
			
			if (GUI.Button(closeButtonRect, controller.cancelPicture.texture, controller.dropsButton))
			{
                Close();
				controller.SaveOptions();
			}
			
			// get music and sound levels text
            float soundVolume = controller.soundManager.GetSoundVolume();
            float musicVolume = controller.soundManager.GetMusicVolume();
			
			GUI.Label(new Rect(
			GetButtonRect(5,2,10,1).x,
			GetButtonRect(5,5,10,1).y,
			GetButtonRect(5,1,10,1).width*4,
			GetButtonRect(5,5,10,1).height), controller.LoadMessage("sound_volume"), controller.dropsSkin.label);

			
			// sound volume
			var sliderSoundVolume = GUI.HorizontalSlider(new Rect(
			GetButtonRect(5,2,10,2).x,
			GetButtonRect(5,5,10,2).y,
			GetButtonRect(5,1,10,2).width*3,
			GetButtonRect(5,5,10,2).height), controller.soundManager.GetSoundVolume(), 0.0F, 1.0F, controller.dropsSkin.horizontalSlider,controller.dropsSkin.horizontalSliderThumb);
			if (sliderSoundVolume != controller.soundManager.GetSoundVolume())
			{
				soundVolumeChanged = true;
			}
			if (Input.GetMouseButtonUp(0) && soundVolumeChanged == true)
			{
				soundVolumeChanged = false;
				soundManager.PlaySound("ok");
			}
			
            // The slider's value is written back on every pass, so the volume follows the thumb
            // while it is dragged. The sound-off button below sets the volume to 0 after this
            // write.
            controller.soundManager.SetSoundVolume(sliderSoundVolume);

			if (GUI.Button(GetButtonRect(5,1,5,1), controller.LoadMessage("sound_off") , controller.dropsButton))
			controller.soundManager.SetSoundVolume(0);
			
			
			// music volume
			GUI.Label(new Rect(
			GetButtonRect(5,2,10,3).x,
			GetButtonRect(5,5,10,3).y,
			GetButtonRect(5,1,10,3).width*4,
			GetButtonRect(5,5,10,3).height), controller.LoadMessage("music_volume"), controller.dropsSkin.label);

            // Music works the same way, but the value is written straight from the slider and no
            // preview sound is played.
            controller.soundManager.SetMusicVolume(GUI.HorizontalSlider(new Rect(
			GetButtonRect(5,2,10,4).x,
			GetButtonRect(5,5,10,4).y,
			GetButtonRect(5,1,10,4).width*3,
			GetButtonRect(5,5,10,4).height), controller.soundManager.GetMusicVolume(), 0.0F, 1.0F, controller.dropsSkin.horizontalSlider,controller.dropsSkin.horizontalSliderThumb));


            
			if (GUI.Button(GetButtonRect(5,1,5,2), controller.LoadMessage("music_off") , controller.dropsButton))
			controller.soundManager.SetMusicVolume(0);
			
			Rect toggleRect;
			bool fullScreen;
			// The full-screen toggle appears only on these desktop and browser platforms.
			if (Application.platform == RuntimePlatform.WindowsPlayer ||
				Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.WindowsWebPlayer ||
				Application.platform == RuntimePlatform.OSXPlayer ||
				Application.platform == RuntimePlatform.OSXWebPlayer ||
				Application.platform == RuntimePlatform.LinuxPlayer ||
				Application.platform == RuntimePlatform.NaCl)
			{
				toggleRect = GetButtonRect(1,1,5,4);
				fullScreen = GUI.Toggle(toggleRect, Screen.fullScreen, controller.LoadMessage("full_screen"), controller.dropsSkin.toggle);
				if (fullScreen != Screen.fullScreen)
				{
					Screen.fullScreen = fullScreen;
					
					
		       		// In a level the camera is set up again: grid.cameraSetted is cleared and
		       		// CameraAnimations.Start is called directly on the main camera.
		       		if (Application.loadedLevelName != "MainMenu")
					{
						grid.cameraSetted = false;
						
						((CameraAnimations)Camera.main.gameObject.GetComponent(typeof(CameraAnimations))).Start();
					}
				}
				// The label is drawn 80 pixels to the right of the toggle.
				GUI.Label(new Rect(
					toggleRect.x+80,
					toggleRect.y,
					toggleRect.width,
					toggleRect.height), controller.LoadMessage("full_screen"), controller.dropsSkin.label);
			}
	
			

			// The resolution row appears only when there are more than three modes. It offers
			// 800x600, the mode at the middle index and the last mode; with 7 modes those are
			// indexes 3 and 6.
			if (resolutions.Length>3)
			{
	            if (GUI.Button(GetButtonRect(3,1,5,3), "800 x 600" , controller.dropsButton))
	              {
					Screen.SetResolution(800,600,Screen.fullScreen);
					
					// In a level the grid is reset over the next two LateUpdates. In the menu, the
					// MainMenuScript on the object named MainMenu redoes its layout.
					if (Application.loadedLevelName != "MainMenu")
					resolutionChanged = 2;
					else
					((MainMenuScript)GameObject.Find("MainMenu").GetComponent(typeof(MainMenuScript))).ResetLayout();
	              }
				
				if (GUI.Button(GetButtonRect(3,2,5,3), string.Empty + resolutions[resolutions.Length/2].width+"x"+resolutions[resolutions.Length/2].height , controller.dropsButton))
	              {
					Screen.SetResolution(resolutions[resolutions.Length/2].width,resolutions[resolutions.Length/2].height,Screen.fullScreen);
					if (Application.loadedLevelName != "MainMenu")
					resolutionChanged = 2;
					else
					((MainMenuScript)GameObject.Find("MainMenu").GetComponent(typeof(MainMenuScript))).ResetLayout();
	              }
				
				if (GUI.Button(GetButtonRect(3,3,5,3), string.Empty + resolutions[resolutions.Length-1].width+"x"+resolutions[resolutions.Length-1].height , controller.dropsButton))
	              {
					
					Screen.SetResolution(resolutions[resolutions.Length-1].width,resolutions[resolutions.Length-1].height,Screen.fullScreen);
					if (Application.loadedLevelName != "MainMenu")
					resolutionChanged = 2;
					else
					((MainMenuScript)GameObject.Find("MainMenu").GetComponent(typeof(MainMenuScript))).ResetLayout();
	              }
			}
				
			toggleRect = GetButtonRect(1,1,5,5);
			
			// The toggle writes straight into controller.showTutorials, so the value lives on the
			// controller.
			controller.showTutorials = GUI.Toggle(toggleRect, controller.showTutorials, controller.LoadMessage("show_tutorials"), controller.dropsSkin.toggle);
			GUI.Label(new Rect(
				toggleRect.x+80,
				toggleRect.y,
				toggleRect.width,
				toggleRect.height), controller.LoadMessage("show_tutorials"), controller.dropsSkin.label);
		}
		
	}
	
	/// <summary>
	/// If more achievements are queued, the next one is shown. Otherwise the window closes. When
	/// controller.ergsOnLevel is above 0, play resumes, unless this is a random level with no
	/// energy left, in which case the bonus check runs. When ergsOnLevel is 0, the bonus check runs
	/// directly.
	/// </summary>
	private void CloseAchievementsWindow()
	{
		if (AchievementController.achievesToShow.Count>0)
		{
            Close();
            Show("GotAchievementWindow");
		}
		else
		{
            Close();
			
			if (controller.ergsOnLevel>0)
			{
				if (controller.randomLevel == true && controller.currentEnergy==0)
				controller.CheckForBonuses();
				else
				controller.UnPauseGame();
			}
			else
			controller.CheckForBonuses();
		}
		
	}
	
	
	/// <summary>
	/// Draws every achievement in three columns below bigWindowTopOffset, each with a name, a
	/// description and an achieved or not-achieved picture. The cancel button goes through
	/// CloseAchievementsWindow, so queued achievements are still shown afterwards.
	/// </summary>
	private void AllAchievementsWindow(int windowID)
	{
		
		if (windowAlreadyShowed)
		{
			int[] windowSize = BigWindowCalculator(20,3,3);
			int cellWidth = windowSize[0];
			int cellHeight = windowSize[1];
			int picHeight = windowSize[2];
			int picWidth = windowSize[3];
			int textWidth = windowSize[4];
			int textHeight = windowSize[5];
			int descriptionWidth = windowSize[6];
			int descriptionHeight = windowSize[7];
			
			Sprite okPic = controller.achievedPicture;
			Sprite failPic = controller.notAchievedPicture;
			
			if (GUI.Button(new Rect(bigWindowRect.width-60,4,40,40), controller.cancelPicture.texture, controller.dropsButton))
			{
				print("cancel button pressed");
				CloseAchievementsWindow();
			}
			
			bool levelListEnded = false;
			
			// i is the index of the first achievement in a row. With 7 achievements the rows start
			// at 0, 3 and 6, and the check at the end of the inner loop stops after index 6, so no
			// index past the list is read.
			for (int i=0; i < Achievements.achievementsData.achievements.Count*3; i+=3)
			{
				for (int t=0; t < 3; t ++ )
				{
					// pictureX is the horizontal offset of the column and pictureY the vertical
					// offset of the row. The row is i/3 because i steps by three.
					int pictureX = cellWidth*t;
					int pictureY = cellHeight*i/3;
					pictureY += bigWindowTopOffset;
					
					// whiteText is shared, so its size is set again before each label: a third of
					// cellHeight for names and a fifth for descriptions.
					whiteText.fontSize = cellHeight/3;
					
					GUI.Label(new Rect(pictureX + picHeight, pictureY+2, textWidth, textHeight-3), Achievements.achievementsData.achievements[i+t].name, whiteText);
					
					whiteText.fontSize = cellHeight/5;
					GUI.Label(new Rect(pictureX + picHeight, pictureY + textHeight+16 , descriptionWidth-10, descriptionHeight-20), Achievements.achievementsData.achievements[i+t].description, whiteText);
					
					
					// Dividing the sprite's textureRect by its texture size gives normalised
					// coordinates. A 64x64 region at (128,0) in a 256x256 atlas becomes
					// (0.5,0,0.25,0.25), so only that region is drawn.
					if (Achievements.achievementsData.achievements[i+t].achieved == true )
						GUI.DrawTextureWithTexCoords(
						             new Rect(pictureX,pictureY+2 ,picHeight,cellHeight-4), 
						             okPic.texture, 
									new Rect(okPic.textureRect.x/okPic.texture.width,okPic.textureRect.y/okPic.texture.height,okPic.textureRect.width/okPic.texture.width,okPic.textureRect.height/okPic.texture.height),
						               true); 
					else
						GUI.DrawTextureWithTexCoords(
						             new Rect(pictureX,pictureY +2 ,picHeight,cellHeight-4), 
						             failPic.texture, 
									new Rect(failPic.textureRect.x/failPic.texture.width,failPic.textureRect.y/failPic.texture.height,failPic.textureRect.width/failPic.texture.width,failPic.textureRect.height/failPic.texture.height),
						               true); 
					
					if (i+t == Achievements.achievementsData.achievements.Count-1)
					{
						levelListEnded = true;
						break;
					}
				}
				if (levelListEnded == true)
				break;
			}
		}
	}
	
	/// <summary>
	/// Draws a texture button by reading the mouse directly rather than through GUI events. The
	/// normal image is drawn 2 pixels inset when the pointer is away, and the hover image at full
	/// size when the pointer is over. The active image is drawn when the left button went down this
	/// frame, which is the only case that returns true.
	/// </summary>
	private bool DrawCustomButton(Rect rect, ButtonTexture image)
    {
		var inset = 2;
		var state = CheckRectPressed(rect);
		
		if (state == 0)
		GUI.DrawTexture(new Rect(rect.x+inset,rect.y+inset,rect.width-inset-inset,rect.height-inset-inset), image.normal, ScaleMode.ScaleToFit, true);
		else if(state == 1)
		GUI.DrawTexture(rect, image.hover, ScaleMode.ScaleToFit, true);
		else if (state == 2)
		{
			GUI.DrawTexture(rect, image.active , ScaleMode.ScaleToFit, true);
			return true;
		}
		return false;
    }
	
	private int CheckRectPressed(Rect rect)
	{
        int clickType = 0;

        // Input.mousePosition counts y from the bottom of the screen while GUI rects count from
        // the top, so y is flipped. On an 800-high screen, a mouse at y 700 is at GUI y 100.
        if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y)))
        {
            clickType = 1;

            if (Input.GetMouseButtonDown(0))
            {
                clickType = 2;
            }
        }

        return clickType;
	}
	
	/// <summary>
	/// Draws one level-block tab: a background button, an icon at the left, a caption in the middle
	/// and, for a locked block, a lock at the right. Without premium, every block except the first
	/// gets the limited-edition overlay and opens LimitedSplash when pressed. Otherwise a locked
	/// block plays "wrong" and starts the pulse, and an unlocked one becomes the selection.
	/// </summary>
	private void DrawToolbarButton(Rect buttonRect, int buttonNumber)
	{
        Texture buttonPicture = controller.groupPics[buttonNumber];

        bool pressed = false;
        GUIContent guiButton = new GUIContent();
        // For a locked block the caption also shows the stars collected in the previous block over
        // the stars that block needs, for example "(7 / 12)".
        guiButton.text = "  " + controller.LoadMessage(groupNames[buttonNumber]);
        guiButton.image = buttonPicture;
        
        // if level is locked - show additional info
        if (controller.levelsData.levelBlocks[buttonNumber].locked == true)
		guiButton.text = guiButton.text + "\n (" + controller.levelsData.GetCollectedStarsInBlock(buttonNumber-1) + " / " + controller.levelsData.levelBlocks[buttonNumber-1].starsNeed +")";
        
        // The selected tab is drawn 2 pixels larger on every side in the active style, and
        // pressing it again does nothing.
        if (toolbarInt == buttonNumber)
		{
			buttonRect.width += 4;
			buttonRect.height += 4;
			buttonRect.x -= 2;
			buttonRect.y -= 2;
			
            GUI.Button(buttonRect, string.Empty, dropsButtonActive);
		}
        else
        if (GUI.Button(buttonRect, string.Empty, controller.dropsButton)) pressed = true;
        

		// draw icon
		
		Rect iconPos = new Rect(buttonRect);
		
		// The icon is a square as high as the button but no wider than a quarter of it. The lock
		// area sits at the right, four fifths of the height wide with the same cap, and the text
		// takes the rest. A 300x60 button gives a 60-pixel icon, a 48-pixel lock and 192 pixels of
		// text.
		iconPos.width = iconPos.height;
		if (iconPos.width > buttonRect.width/4) iconPos.width = buttonRect.width/4;
		
		GUI.Label(iconPos, buttonPicture, pictureWithBorder);
		
		// draw text on button
		
		Rect lockPicPos = new Rect(buttonRect);
		lockPicPos.width = (lockPicPos.height/5)*4;
		if (lockPicPos.width > buttonRect.width/4) lockPicPos.width = buttonRect.width/4;
		lockPicPos.x += buttonRect.width - lockPicPos.width;
				
		Rect textPos = new Rect(buttonRect);
		textPos.width = buttonRect.width - iconPos.width - lockPicPos.width;
		textPos.x = buttonRect.x + iconPos.width;
		

 
       	GUI.Label(textPos, guiButton.text, centerText);
		
		
        if (controller.premium == false && buttonNumber != 0)
		{
			if (transparentPicture == null)
			{
				transparentPicture = new GUIStyle(controller.pictureInCenter);
				Color guiColor = transparentPicture.normal.textColor;
				guiColor.a = 0.5f;
				
		
				transparentPicture.normal.textColor = guiColor;
			} 
			
			GUI.Label(buttonRect, controller.limitedEditionSprite.texture, transparentPicture);
			
			if (pressed == true)
			Show("LimitedSplash");
		}
		else
		if (controller.levelsData.levelBlocks[buttonNumber].locked == true)
		{
			if (pressed == true)
			{
				soundManager.PlaySound("wrong");
				StartWrongAnim();
			}
			
			GUI.Label(lockPicPos, controller.lockPicture, pictureWithBorder);
		}
		else
		if (pressed == true)
		{
			soundManager.PlaySound("yes");
			toolbarInt = buttonNumber;
		}

	}
	
	/// <summary>
	/// Each block gets a quarter of the bar's width, laid left to right by index at the bar's y.
	/// </summary>
	private void DrawToolbar(Rect barRect)
	{
		int buttonCountInRow = 4;
		
        for (int t = 0; t < controller.levelsData.levelBlocks.Count; t++)
            DrawToolbarButton(new Rect(barRect.width/buttonCountInRow*(t), barRect.y, barRect.width/buttonCountInRow, barRect.height), t);
	}
	
	/// <summary>
	/// Shows the block tabs on top and the selected block's levels below as a grid of buttons, each
	/// with its number, lock and stars. Pressing an open level closes the window and loads its
	/// scene. If the controller has not loaded its game data yet, that happens first.
	/// </summary>
	private void SelectLevelSplash(int windowID)
	{
		if (!controller.levelsData.loaded)
		controller.LoadGameData();
		
		int windowSizeInPixels = (int)(bigWindowRect.width/40);
		
		Rect barRect = bigWindowRect;
		barRect.height = bigWindowRect.height/10;
		// The bar is a tenth of the big window's height and leaves three fortieths of its width
		// free for the close button.
		barRect.width = barRect.width - (windowSizeInPixels*3);
		
		DrawToolbar(barRect);
		
		int levelsInBlock = controller.levelsData.levelBlocks[toolbarInt].levels.Count;
		
		int currentLevel = 0;
		
		if (toolbarInt>0)
		for (int t = toolbarInt; t > 0; t --)
		{
			currentLevel += controller.levelsData.levelBlocks[t-1].levels.Count;
		}

		//all sizes calculation
		int levelsInRow;
		int levelsRowsInColumn;
		// The grid's shape comes from the square root of the level count: levelsInRow ends up as
		// the number of rows and levelsRowsInColumn as the number of levels per row. 16 levels
		// give 4 by 4. 10 (root 3.16) give 4 rows of 3. 14 (root 3.74, fraction over a half) give
		// 5 rows of 4.
		float heightForCalc = Mathf.Sqrt(levelsInBlock);
		if (heightForCalc % 1 != 0)
		{
			levelsInRow = (int)(Mathf.Floor(heightForCalc)+1);
			if (heightForCalc%1 > 0.5F)
			levelsInRow +=1;
			levelsRowsInColumn = levelsInRow - 1;
		}
		else
		{
			levelsInRow = (int)heightForCalc;
			levelsRowsInColumn = levelsInRow;
		}
		
		// The level area is the big window below the bar, cut to nine tenths of the remaining
		// height.
		Rect windowSize = bigWindowRect;
		windowSize.height = windowSize.height - barRect.height;
		windowSize.height = (windowSize.height / 10) * 9;
		windowSize.y += barRect.height;
		
		float cellWidth = windowSize.width/levelsRowsInColumn;
		float cellHeight = windowSize.height/levelsInRow;
		
		// picWidth is a fifth of the cell height and sets the font size of the level number.
		// descriptionWidth also works out to a fifth of the cell height and is used as the star
		// size.
		float picWidth = cellHeight/5;
		float picHeight = (cellHeight/5)*4;
		
		float descriptionWidth = picHeight/4;
		float descriptionHeight = descriptionWidth;
		
		
		//gui создание кэша для текстур
		Texture lockPic = controller.lockPicture;
		Texture starPic = controller.starPicture;
		Texture emptyStarPic = controller.emptyStarPicture.texture;
		Texture fieldBackgroundPic = controller.ballPicture[1].texture;
		
		//button to close this window
		if (GUI.Button(new Rect(barRect.width+5,barRect.y+5,barRect.height-10,barRect.height-10), controller.cancelPicture.texture, controller.dropsButton))
		Close();
		
		
		
		int totalRows = controller.levelsData.levelBlocks[toolbarInt].levels.Count * levelsInRow;
		
		int levelTotalNumbers = 0;
		
		// t steps by levelsInRow, so t / levelsInRow is the row number. The early return stops
		// drawing as soon as every level of the block has a cell.
		for (int t = 0; t < totalRows; t += levelsInRow)
		{
			for (int i = 0; i < levelsRowsInColumn; i ++)
			{
				if (levelTotalNumbers>=controller.levelsData.levelBlocks[toolbarInt].levels.Count) return; // выйти если кнопки кончились. проверка раньше чтобы не вылетало
				float rectX = cellWidth*i;
				float rectY = cellHeight*t/levelsInRow;
				
				int yOffset = (int)(barRect.height/10);

				// A row's y is measured from the bottom of the bar, plus a gap of a tenth of the
				// bar's height.
				rectY = rectY + barRect.height + barRect.y + yOffset;
                
				whiteText.fontSize = (int)(picWidth-4);
                
                ButtonTexture levelImage = null;
				
				// draw the level miniature
				int levelType = controller.levelsData.levelBlocks[toolbarInt].levels[levelTotalNumbers].type;
				// The level type picks the miniature: 0 base, 1 acid, 2 wall, 3 enemy, 4 bomb.
				if (levelType == 0)
				levelImage = controller.fieldButtonBase;
				else if (levelType == 1)
				levelImage = controller.fieldButtonAcid;
				else if (levelType == 2)
				levelImage = controller.fieldButtonWall;
				else if (levelType == 3)
				levelImage = controller.fieldButtonEnemy;
				else if (levelType == 4)
				levelImage = controller.fieldButtonBomb;
				
				// draw the button
				
				int overlapX = (int)(cellWidth/4);
				int overlapY = (int)(cellHeight/4);

				// The button is inset by a quarter of its cell, half on each side. A 200x150 cell
				// gives a 150x113 button, offset by 25 and 18 pixels.
				Rect pos = new Rect(rectX+overlapX/2, rectY+overlapY/2, cellWidth-overlapX, cellHeight-overlapY);
				
				// The level matching controller.lastPlayedLevel (x is the block, y the index) is
				// drawn in the active style.
				if (levelTotalNumbers==Mathf.FloorToInt(controller.lastPlayedLevel.y) && toolbarInt==Mathf.FloorToInt(controller.lastPlayedLevel.x))
				{ 
				 	GUI.Box(pos," ",dropsButtonActive);
				}
				else
				{
				 	GUI.Box(pos," ",controller.dropsButton);
				}
				
				// The if/else that follows runs only on a press. "scene_1_1" or any unlocked level
				// loads; a locked level plays "wrong".
				if (DrawCustomButton(pos, levelImage))
					
				if (controller.levelsData.levelBlocks[toolbarInt].levels[levelTotalNumbers].levelName == "scene_1_1" || controller.levelsData.levelBlocks[toolbarInt].levels[levelTotalNumbers].locked == false)
				{
					Close();
					controller.fader = true;
					Application.LoadLevel(controller.levelsData.levelBlocks[toolbarInt].levels[levelTotalNumbers].levelName);
					controller.soundManager.PlaySound("level_load");
					controller.StartGame();
				}                    
				else
				soundManager.PlaySound("wrong");
				
				// draw the level number
				int levelNumber = levelTotalNumbers + 1;
				// The number sits near the bottom of the button, two font-size heights up from its
				// bottom edge.
				Rect levelDescriptionRect = new Rect(pos.x + 2, pos.y + pos.height - whiteText.font.fontSize*2,pos.width, whiteText.font.fontSize + 2);
				GUI.Label(levelDescriptionRect, (" "+levelNumber), whiteText);

				Rect lockPos = new Rect(pos);
				
				// The lock covers the left sixth of the button and its upper half.
				lockPos.width = pos.width/6;
				lockPos.height = pos.height/2;
				
				// draw the lock
				if (controller.levelsData.levelBlocks[toolbarInt].levels[levelTotalNumbers].locked == true) GUI.Label(lockPos, lockPic, pictureWithBorder);
				
				// draw stars
				for (int a = 0; a<3; a++)
				{
					// Stars run right to left from the top-right corner. Star a is filled while
					// the level's star count exceeds a, so a level with 2 stars fills the two
					// rightmost.
					int starPositionX = (int)(descriptionWidth*a);
					Rect starPos = new Rect(pos.x+pos.width-starPositionX-(descriptionWidth), pos.y, descriptionWidth,descriptionWidth);
					
					if (controller.levelsData.levelBlocks[toolbarInt].levels[levelTotalNumbers].stars>a)
						GUI.Label(starPos, starPic);
					else
						GUI.Label(starPos, emptyStarPic);
				}
			
				levelTotalNumbers += 1;
				
			}
		}
		
    }
}
