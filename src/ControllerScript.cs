/*
 * Keeps one game controller alive across scenes and uses it as the hub for level flow, energy,
 * score, saved data and the immediate-mode HUD. Start wires up the sound and window components,
 * creates missing user data copies, loads level, achievement and message data, then applies saved
 * options. OnLevelWasLoaded resets per-level state each time a scene arrives. Energy changes
 * request a completion check that LateUpdate runs once; the check branches into a win, a fail or a
 * random-level ending, followed by a chain of bonus windows. OnGUI draws energy, balance, cups,
 * score and the menu button from the shared grid sizes, or a loading animation while loading is
 * set.
 */
using System;
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;


[System.Serializable]
public class ControllerScript : MonoBehaviour
{
	
	/// <summary>
	/// When set, Start passes it to StatisticManager, and LoadGameData and SaveGameData also read
	/// and write the statistic file.
	/// </summary>
	public bool gatherStatistic = false;
	public float perfomance=0;
	public int startEnergy=3;
	public int score=0; 
	public int ergBonus=10;
	public int levelBonus=100;
	public int savedErgBonus=25;
	public int betterThanEnemyBonus=100;
	public int numberOfAI=0;
	[HideInInspector]public int ballCreationCost=1;	
	/// <summary>
	/// Wall share and erg count for generated levels. CalcRandomLevelProgress raises each by one
	/// per random level, up to 25, and OnGUI resets both to 10 in scene 0.
	/// </summary>
	public int randomLevelWallsPercent=10;
	public int randomLevelErgCount=10;
	
	public Color bgColor;
	public Texture energyBallPicture;
	public float alphaFadeValue = 0f;
	public bool fader = true;	
	/// <summary>
	/// Up to ten completed tutorial IDs, with empty slots left null. It is replaced by a fresh
	/// array whenever showTutorials is assigned.
	/// </summary>
	private string[] tutorialsDone;
	//tutorial manager
	public bool isTutorial=false;
	
	public float cupIconSizeMultipler = 1;
	public float cupXPos = 0;
	public float cupYPos = 0;
	
	//window drawer platform variable
	public bool doNotProcessCurrentClick = false;
	[HideInInspector]public bool blockedByWindow = false;
	/// <summary>
	/// Number of Update calls left during which clicks count as blocked by a window. Update counts
	/// it down and mirrors it into blockedByWindow.
	/// </summary>
	[HideInInspector]public int lockCounter = 0;
	
	/// <summary>
	/// Any assignment, even of the same value, clears the completed-tutorial list, so LoadOptions
	/// and ShowTutorialsSwitch both start it over.
	/// </summary>
	public bool showTutorials { get { return _showTutorials; }
                              set { tutorialsDone = new string[10]; _showTutorials = value; }
                              }
	/// <summary>
	/// How many times the solution reminder has been shown. OnLevelFailed stops showing it after
	/// three.
	/// </summary>
	private int solutionReminderCount = 0;
	
	/// <summary>
	/// Failures counted since the last reminder. OnLevelFailed clears it when the reminder appears.
	/// </summary>
	private int levelFails = 0;
	
	[HideInInspector]
	public GameObject currentTutorial; //current tutorial object
	private float perfomanceTestTime = 2;
	private float currentPerfomanceTestTime = 0;
	private float deltaTimeValue = 0.054f;
	[HideInInspector]public bool perfomanceCheckDone = false;
	public bool _showTutorials=true;
	
	/// <summary>
	/// Set by CallCheckLevelCompleted and consumed in LateUpdate, so many requests in one frame
	/// collapse into a single check.
	/// </summary>
	private bool needLevelCompletedCheck = false;
	//textures
	public Texture black;
	
	/// <summary>
	/// While true, OnGUI draws only the loading animation and the fade, and FixedUpdate steps
	/// through loadingScreen.
	/// </summary>
	[HideInInspector]public bool loading = true;
	[HideInInspector]public float loadingFrameTime = 0;
	public bool premium=false;

	/// <summary>
	/// Set before each ending call in CheckLevelCompleted, and cleared by OnRandomLevelEnd and by
	/// both next-level loaders.
	/// </summary>
	[HideInInspector]public bool checkForErgs=true;
	public int currentEnergy=3; 
	
	[HideInInspector]public bool gotBomb = false;
	[HideInInspector]public bool randomLevel=false;
	public int ergsOnLevel=0;
	/// <summary>
	/// Per-square values that OnGUI draws as text labels, with each index mapped to a screen
	/// position through Pathfinder.NumberToPixel.
	/// </summary>
	[HideInInspector]public int[] allSquares;
	/// <summary>
	/// True only for the controller that was alone when DestroyAnotherController ran. Later copies
	/// destroy themselves.
	/// </summary>
	[HideInInspector]public bool original = false;
	[HideInInspector]public int squareSize = 0;
	[HideInInspector]public int topOffset = 0;
	[HideInInspector]public int generatorsCount = 0;
	[HideInInspector]public bool gamePaused = false;

	/// <summary>
	/// Per-level erg tallies for the player and the enemy. DrawBalanceGUI shows them and
	/// CheckForBonuses compares them.
	/// </summary>
	[HideInInspector]public int ergsCollectedOnLevel=0;
	[HideInInspector]public int ergsCollectedOnLevelEnemy=0;

	[HideInInspector]public bool enemyBlocked=false;
	[HideInInspector]public bool playingSolution=false;
	
	[HideInInspector]public bool zooming=false;
	[HideInInspector]public bool draging=false;
	
	[HideInInspector]public SoundManager soundManager;
	
	private float prevDist=0;
	/// <summary>
	/// Stars earned on the current level. SaveLevelData and LoadNextLevel write it to levelsData
	/// before clearing it; LoadNextRandomLevel and ResetLevelData clear it without writing.
	/// </summary>
	public int potentialAward;
	
	private float dist;
	private bool messageLoaded=false;
	
	private int curPictureNumber=0;
	private int totalBonus; 
	/// <summary>
	/// Guards the completed-level achievement counters so that one level end counts once. StartGame
	/// and both next-level loaders clear it.
	/// </summary>
	private bool checkLevelAchieve=false;

	public Rect achieveIcon;
	private int achieveAnimTime=50;
	private int achieveAnimCurrentTime=0;
	
	private bool showAchieve=false;
	
	[HideInInspector]public Rect lastGuiEnergyRect;
	
	/// <summary>
	/// Layout that RestartRandomLevel passes to LevelCreatorScript so the same random level is
	/// replayed.
	/// </summary>
	[HideInInspector]public SavedLevel savedLevel;
	
	public int randomLevelNumber=0;
	
	//data files
	public GameData gameData;
	public LevelsData levelsData;
	
	public string appDataPath;
	public StatisticData statisticData;
	/// <summary>
	/// These names are joined with GetSavePath: the message and statistic files with the data
	/// folder, levels and achievements with the user folder, and the options file with
	/// GetConfigPath.
	/// </summary>
	private string localFileName="local_messages.xml";
	private string statisticFileName="statisticData.xml";
	private string levelsDataFileName="world.svg";
	[HideInInspector]public string achievementsDataFileName="player.svg";
	private string optionsDataFileName="config";
	
	private OptionsData defaultOptions;

	//for saving data in application data folder
	public string companyName;
	public string productName;
	public string configPath; 
	
	
	public bool screenBFGdone = false;
	public bool screenFGSdone = false;
	
	//links to dependencies
	[HideInInspector]public GameObject gridObject;
	[HideInInspector]public Grid grid;
	[HideInInspector]public WindowsDrawer windowsDrawer;
	
	//saved game theme data
	[HideInInspector]public Vector2 lastPlayedLevel;
	
	public Texture highlightImage;
	public Material highlightMaterial;
	
	public Texture goodCommanderGui;
	public Texture badCommanderGui;
	public Texture cupNumberGui;
	
	public Texture[] groupPics;
	
	public Texture[] loadingScreen; 
	public int loadingScreenPhase=0;
	
	//spriteImages
	public Sprite[] ballPicture;
	public Sprite[] ballPictureUp;
	public Sprite[] goodWeaponsPicture;
	
	public Sprite ballCommanderPicture;
	public Sprite ballCommanderPictureUp;
	
	public Sprite[] enemyPicture;
	public Sprite[] enemyPictureDown;
	
	public Sprite enemyCommanderPicture;
	public Sprite enemyCommanderSadPicture;
	public Sprite enemyCommanderPictureDown;
	public Sprite enemyCommanderSadPictureDown;
	
	public Texture lockPicture;
	public Texture starPicture;
	
	public Sprite emptyStarPicture;
	
	public Sprite cancelPicture;
	public Sprite achievedPicture;
	public Sprite achievedPictureNumberBg;
	public Sprite notAchievedPicture;
	public Sprite limitedEditionSprite;
	
	public Texture bombPicture;
	//end of textures
	
	//prefeabs
	public GameObject ballPrefab;
	public GameObject weaponPrefab;
	public GameObject bombPrefab;
	public GameObject enemyPrefab;
	public GameObject wallPrefab;
	public GameObject ergPrefab;
	public GameObject ergDoublePrefab;
	public GameObject bonusPrefab;
	public GameObject ergSparklesPrefab;
	public GameObject scoreMessagePrefab;
	public GameObject squareHighlightPrefab;
	
	[HideInInspector]public GameObject dummyPrefab;
	//end of prefeabs
	
	//guiStyles
	public GUIStyle dropsWindow;
	public GUISkin dropsSkin;
	public GUIStyle dropsButton;
	public GUIStyle dropsButtonInvisible;
	public GUIStyle redText;
	public GUIStyle greenText;
	public GUIStyle whiteText;
	public GUIStyle bigLetters;
	public GUIStyle fatButton;
	public GUIStyle pictureInCenter;
	
	public ButtonTexture fieldButtonBase;
	public ButtonTexture fieldButtonAcid;
	public ButtonTexture fieldButtonWall;
	public ButtonTexture fieldButtonEnemy;
	public ButtonTexture fieldButtonBomb;
	
	
	public Sprite menuButton;
	public Sprite menuButtonOver;
	public Sprite menuButtonHit;
	
	//end of guiStyles
	
	public GameObject decorPrefab;
	
	[HideInInspector]public string loadedText;
	
	[HideInInspector]public int[] levelSolution;
	[HideInInspector]public bool solInit=false;
	[HideInInspector]public bool solutionSaved=false;
	public bool cheat=true;
	
	/// <summary>
	/// Set before a reload so that OnLevelWasLoaded starts solution playback through the Cursor
	/// object.
	/// </summary>
	[HideInInspector]public bool resetForSolution=false;
	public bool enemy=false;
	
	/// <summary>
	/// Numbers of balls still animating after AddEnergy and LoseEnergy. DrawEnergyGUI draws them
	/// specially and resets each to 0 once its animation time reads -1.
	/// </summary>
	private int newEnergy=0;
	private int loseEnergy=0;

	/// <summary>
	/// Fetches the sound and window components from this object. OnLevelFailed calls it when
	/// windowsDrawer is still unset.
	/// </summary>
	public void Init()
	{
		soundManager = (SoundManager)gameObject.GetComponent(typeof(SoundManager));
		windowsDrawer = (WindowsDrawer)gameObject.GetComponent(typeof(WindowsDrawer));
	}
	public void PerfomanceCheck()
	{
		loading = false;
	}
	

	
	public void Awake()
	{
		// Keeps this controller across scene loads. Any command-line argument equal to "RunCheat"
		// turns on the cheat button in OnGUI.
		DontDestroyOnLoad(transform.gameObject);
		string[] args = System.Environment.GetCommandLineArgs ();
		for (int i = 0; i < args.Length; i++) {
			if (args[i]=="RunCheat") cheat = true;
		}
			
	}
	
	void Start()
	{
		// Runs first so that a duplicate controller stops here.
		DestroyAnotherController();
		// A copy made by a later scene removes itself and must not take over the shared managers.
		if (!original) return;
		
		companyName = "EllaLia";
		productName = "MushroomCommander";
		
		// Relative folder under the user's application data, used by GetSavePath(false). It must
		// be set before CheckSystemPath and LoadGameData run.
		appDataPath = Path.Combine(companyName,productName);
		tutorialsDone = new string[10];
		soundManager = (SoundManager)gameObject.GetComponent(typeof(SoundManager));
		windowsDrawer = (WindowsDrawer)gameObject.GetComponent(typeof(WindowsDrawer));
		
		AchievementController.controller = this;

		
		StatisticManager.gatherStatistic = gatherStatistic;
		StatisticManager.controller = this;
		
		// Order matters: CheckSystemPath makes sure the user copies exist, LoadGameData reads
		// them, and the defaults must exist before LoadOptions can fall back to them.
		CheckSystemPath();
		
		LoadGameData();
		
		SetDefaultOptions();
		LoadOptions();
		
		UnPauseGame();

		StatisticManager.GameStart();
		
	}
	
	public void SetDefaultOptions()
	{
		defaultOptions = new OptionsData();
		defaultOptions.soundVolume   = 0.75f;
		defaultOptions.musicVolume    =0.75f;
		// Picks the middle entry of the supported resolutions, for example index 3 of 7 or index 4
		// of 8.
		defaultOptions.resolutionWidth =Screen.resolutions[Screen.resolutions.Length/2].width;
		defaultOptions.resolutionHeight =Screen.resolutions[Screen.resolutions.Length/2].height;
		defaultOptions.fullscreen=1;
		defaultOptions.showTutorial=0;
	}
	
	public void SetEnemyTrue()
	{
		numberOfAI  = 1;
		enemy = true;
	}

	public void SetEnemyFalse()
	{
		numberOfAI  = 0;
		enemy = false;
	}
	
	/// <summary>
	/// Always clears the bomb flag. On designed levels the enemy mode follows whether an object
	/// tagged "enemy" is in the scene; random levels keep the mode set by CalcRandomLevelProgress.
	/// </summary>
	public void CheckEnemy()
	{
		gotBomb = false;
		if (!randomLevel) {
			GameObject enemy = GameObject.FindGameObjectWithTag("enemy");
			if (enemy==null) SetEnemyFalse();
			else SetEnemyTrue();
		}
		
	}
	
	/// <summary>
	/// Runs after every scene load. It starts level statistics, recolours the camera, drops the
	/// scene camera's AudioListener and resets per-level values; gameplay scenes also start
	/// solution recording and music and place the commanders.
	/// </summary>
	public void OnLevelWasLoaded(int level)
	{
		StatisticManager.StartLevel();
		Camera.main.backgroundColor  = bgColor; 
		
		AudioListener audioListener = (AudioListener)Camera.main.GetComponent(typeof(AudioListener));
		if (audioListener!=null) Destroy(audioListener);
		
		solutionSaved = false;
		ResetLevelParameters();
		
		if (Application.loadedLevelName!="MainMenu"&&Application.loadedLevelName!="GameCompleted")
		{
			SolutionWriter.Init();
			// If the sound manager was not yet cached, it is only fetched here, so that load
			// starts no level music.
			if (soundManager!=null)	soundManager.PlayLevelMusic();
			else soundManager = (SoundManager)gameObject.GetComponent(typeof(SoundManager));
			// A grid from an earlier scene compares equal to null after it is destroyed, so each
			// new scene's GameField is looked up again.
			if (grid==null) GetAccessGrid();
			
			
			grid.SetCommanders();
		}
		
		if (resetForSolution==true)
		{
			resetForSolution=false;
			CursorObject cor = (CursorObject)GameObject.Find("Cursor").GetComponent("CursorObject");
			cor.PlaySolution();
		}
		
		checkForErgs = true;
		
		isTutorial=false;
		
	}
	
	// Update is called once per frame
	public void Update()
	{
		
		
		// CloseAllSplashWindow sets the counter to 1. The following Update then marks clicks as
		// blocked, and the Update after that releases them.
		if (lockCounter>0)
		{
			lockCounter--;
			blockedByWindow =true;
		}
		else blockedByWindow = false;
		
		RectAnimator.Update();
		// PerfomanceCheck sets loading back to false, so while the check is not marked done,
		// loading ends each Update false.
		if (!perfomanceCheckDone) 
		{
			loading = true;
			PerfomanceCheck();
		}
		
		perfomance = Time.deltaTime;
		
		Achievements.ErgsStreak(false);
		
		
		loadingFrameTime+=Time.deltaTime;
		// Wraps the timer back to 0 once it passes 0.1 seconds.
		if(!(loadingFrameTime<=0.1f))
		{
			loadingFrameTime=0;
		}
		
		
	}
	
	public void FixedUpdate() 
	{
		if (loading == true)
		{
			loadingScreenPhase++;
			// Wraps to the first frame; with 8 frames the phase runs 0 to 7 and then returns to 0.
			if (loadingScreenPhase > (loadingScreen.Length-1)) loadingScreenPhase=0;
		}
	}
		
	/// <summary>
	/// Does nothing while paused. With no ergs left, the level ends, though designed levels end
	/// only outside scene 0. With ergs left and no energy, a designed level with ergsOnLevel above
	/// 0 fails, while a random level still ends as finished.
	/// </summary>
	public void CheckLevelCompleted()
	{
		messageLoaded =false;
		if (!gamePaused) 
		{
			GameObject[] allErgs = GameObject.FindGameObjectsWithTag("erg");
			if (allErgs.Length == 0) 
			{
				if (!randomLevel)
				{
					if (Application.loadedLevel!=0)
					{
						checkForErgs = true;
						if (checkForErgs == true) OnLevelEnd();
					}
				}
				else 
				{
					checkForErgs = true;
					if (checkForErgs == true) OnRandomLevelEnd();
				}
			}
			else
			{
				if (!randomLevel)
				{
					if (currentEnergy < 1 && ergsOnLevel>0) OnLevelFailed();
				}
				else
				{
					if (currentEnergy < 1) 
					{
						checkForErgs = true;
						if (checkForErgs == true) OnRandomLevelEnd();
					}
				}
			}
		}
	}
	
	public void LateUpdate()
	{
		
		
		// Runs after every Update call of the frame, at most once however many requests came in.
		if (needLevelCompletedCheck == true) 
		{
			CheckLevelCompleted();
			needLevelCompletedCheck = false;
		}
		// Passes fader to the animator's Fade parameter every frame.
		GetComponent<Animator>().SetBool("Fade", fader);
	}


	public void CallCheckLevelCompleted()
	{
		needLevelCompletedCheck = true;
	}
		
	//bonuses for ending level
	public void CheckForBonuses()
	{
		// Opens only the first window that applies: leftover energy, then beating the enemy, then
		// pending achievements, then the plain end window for random or designed levels.
		windowsDrawer.levelFinished = true;
		if (currentEnergy>0)
		{
			windowsDrawer.Show("SavedEnergyBonus");
		}
		else 
		{
			if (enemy==true&&ergsCollectedOnLevel>ergsCollectedOnLevelEnemy) 
			{
				windowsDrawer.Show("BetterThanEnemyBonus");
			}
			else
			{
				if (AchievementController.achievesToShow.Count > 0) 
				{
					windowsDrawer.Show("GotAchievementWindow");
				}
				else
				{
					if (randomLevel == true) windowsDrawer.Show("RandomLevelFinishedWindow");
					else windowsDrawer.Show("LevelEndedWindow");
					
				}
			}
		}
	}
	
	public void OnLevelFailed()//no more ergs and no back ways to them
	{
		
		// Remembered so that SaveOptions can store the last played level.
		lastPlayedLevel = levelsData.FindLevelAdress(Application.loadedLevelName);
		if (windowsDrawer==null) Init();
		Camera.main.gameObject.GetComponent<Animator>().SetBool("zoom",true);
		
		soundManager.StopAllSounds();
		
		
		
		soundManager.PlaySound("level_lose");
		levelFails++;
		// Example: failures one and two show LevelFailedWindow, and the third shows the reminder
		// and restarts the count. At most three reminders appear per run.
		if (solutionReminderCount<3&&levelFails>2)
		{
			solutionReminderCount++;
			windowsDrawer.Show("RememberAboutSolutionSplash");
			levelFails=0;
		}
		else windowsDrawer.Show("LevelFailedWindow");
	}
	
	/// <summary>
	/// Random levels save no level data and record no solution; they only count toward completed
	/// random levels and then open the bonus windows.
	/// </summary>
	public void OnRandomLevelEnd()
	{
		Camera.main.gameObject.GetComponent<Animator>().SetBool("zoom",true);
		
		
		soundManager.PlaySound("level_win");
		if (!checkLevelAchieve)
		{
			checkLevelAchieve = true;
			Achievements.TotalCompletedRandomLevels();
		}
		//add bonuses
		CheckForBonuses();
		
		checkForErgs = false;
		
	}
	
	public void OnLevelEnd()//no more ergs on grid
	{
		lastPlayedLevel = levelsData.FindLevelAdress(Application.loadedLevelName);
		
		Camera.main.gameObject.GetComponent<Animator>().SetBool("zoom",true);
		
		soundManager.PlaySound("level_win");
		// Counts the completion once; later calls skip the counter until the flag is cleared.
		if (!checkLevelAchieve)
		{
			checkLevelAchieve = true;
			Achievements.TotalCompletedLevels();
			
		}
		// Saves stars, score and the unlock before any bonus window opens.
		SaveLevelData();
		
		int[] solu = levelsData.GetLevelSolution();
		// Records a solution only when the level has none stored, none was saved since the last
		// reset, and the scene is neither MainMenu nor RandomLevel.
		if (solu.Length==0&&!solutionSaved&&Application.loadedLevelName!="MainMenu"&&Application.loadedLevelName!="RandomLevel")
		{
			print("Add new solution");
			solutionSaved=true;
			
			print("Turn off this line for final build!!!");
			
			// Stores the finished recording as this level's solution, and solutionSaved limits
			// this to one write per level reset.
			levelsData.AddSolution(SolutionWriter.EndSolution());
			
			
			
			solutionSaved = true;
		}
		
		CheckForBonuses();
		
	}
	
	/// <summary>
	/// Marks premium in memory and in the level data, writes the data to disk and unpauses.
	/// </summary>
	public void GetPremium()
	{
		premium=true;
		levelsData.premium=true;
		SaveGameData();
		UnPauseGame();
	}
	
	/// <summary>
	/// Stores the ID in the first empty slot. When all ten slots are used the ID is dropped, and an
	/// ID already stored takes another slot.
	/// </summary>
	public void SetTutorialDone(string tutorialID)
	{
		isTutorial = false;
		for(int i=0; i<tutorialsDone.Length; i++)
		{
			if(tutorialsDone[i]==null)
			{
				tutorialsDone[i] = tutorialID;
				break;
			}
		}
	}
	
	/// <summary>
	/// Scans every slot for an equal string.
	/// </summary>
	public bool GetTutorialDone(string tutorialID)
	{
		bool done = false;
		for(int i = 0; i < tutorialsDone.Length; i++)
		{
			if(tutorialsDone[i] == tutorialID)
			{
				done = true;
			}
		}
		return done;
	}
	
	public void ShowTutorialsSwitch()
	{
		
		// Flipping the flag also clears the completed-tutorial list through the property setter,
		// and the new value is then saved to the options file.
		if (showTutorials==true) showTutorials = false;
		else showTutorials = true;
		SaveOptions();
	}
	
	/// <summary>
	/// Writes the current volumes, the actual window size, the fullscreen and tutorial flags as 0
	/// or 1, and the last level to the config file beside the data folder.
	/// </summary>
	public void SaveOptions()
	{
		OptionsData od = new OptionsData();
		od.soundVolume = soundManager.GetSoundVolume();
		od.musicVolume = soundManager.GetMusicVolume();
		od.resolutionWidth = Screen.width;
		od.resolutionHeight = Screen.height;
		
		
		int fs=0;
		if (Screen.fullScreen==true) fs=1;
		od.fullscreen = fs;
		
		int st=0;
		if (showTutorials==true) st=1;
		od.showTutorial = st;
		
		od.lastPlayedLevel = (int)lastPlayedLevel.y;
		od.lastPlayedBlock = (int)lastPlayedLevel.x;
		
		string s = GetConfigPath();
		od.Save(Path.Combine(s,optionsDataFileName));
		
		Debug.Log("options saved to "+Path.Combine(s,optionsDataFileName));
	}
	
	

	
	public void LoadOptions()
	{
		
		OptionsData opd=null;
		// Falls back to defaultOptions when no config file exists, so SetDefaultOptions must run
		// first.
		if (!File.Exists(Path.Combine(GetConfigPath(),optionsDataFileName))) opd=defaultOptions;
		else opd = OptionsData.Load(Path.Combine(GetConfigPath(),optionsDataFileName));
		
		soundManager.SetSoundVolume(opd.soundVolume);
		soundManager.SetMusicVolume(opd.musicVolume);
		
		// The resolution is applied with the current fullscreen state, and the saved fullscreen
		// flag is applied right after.
		Screen.SetResolution(opd.resolutionWidth,opd.resolutionHeight ,Screen.fullScreen);
		
		
		// The main menu lays itself out again for the new resolution.
		if(Application.loadedLevelName=="MainMenu") ((MainMenuScript)GameObject.Find("MainMenu").GetComponent(typeof(MainMenuScript))).ResetLayout();
		
		if (opd.fullscreen==0) Screen.fullScreen = false;
		else Screen.fullScreen = true;
		
		if (opd.showTutorial==0) showTutorials = false;
		else showTutorials = true;
		

		
		
		lastPlayedLevel.y = opd.lastPlayedLevel;
		lastPlayedLevel.x = opd.lastPlayedBlock;
	}
	
	/// <summary>
	/// Cuts the last path component off Application.dataPath, trying '/' first and then '\'; for
	/// "/Games/App_Data" it returns "/Games".
	/// </summary>
	public string GetConfigPath()
	{
		string savePath = GetSavePath(true);
		int index = savePath.LastIndexOf(Path.AltDirectorySeparatorChar);
		if (index<=0) {
			index = savePath.LastIndexOf(Path.DirectorySeparatorChar);
			if (index>0){
			}
		}
		savePath = savePath.Remove(index);
		return savePath;
	}
	/// <summary>
	/// Adds the energy.
	/// </summary>
	/// <param name='energyAdd'>
	/// Energy add.
	/// Energy shift value.
	/// </param>
	public void AddEnergy(int energyAdd)
	{
		
		 // Starts the grow animation and records how many balls it applies to.
		 windowsDrawer.StartWrongAnim();
		currentEnergy += energyAdd;
		newEnergy = energyAdd;
		
	}
	/// <summary>
	/// Loses the energy.
	/// </summary>
	/// <param name='energyLose'>
	/// Energy lose.
	/// </param>
	public void LoseEnergy(int energyLose)
	{
		// Starts the shrink animation for the lost balls and asks for a completion check in
		// LateUpdate.
		currentEnergy-=energyLose;
		windowsDrawer.StartShrinkAnim();
		loseEnergy = energyLose;
		
		CallCheckLevelCompleted();
	}
	
	//visual interface functions =========
	public void DrawLoadigScreen()
	{
		// Draws above the normal depth: a black backdrop, then the current frame centred on
		// screen.
		GUI.depth = -11;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), black);
		
		Texture t = loadingScreen[loadingScreenPhase];
		Rect pos = new Rect(Screen.width/2,Screen.height/2 ,t.width,t.height);
		pos.x-=t.width/2;
		pos.y-=t.height/2;
		GUI.DrawTexture(pos, t);
		
		GUI.depth = 0;
	}
	
	public void DrawAchieveGUI()
	{
		float size;
		int Y;
		// The animator shows the cup while any achievement is waiting.
		if (AchievementController.achievesToShow.Count>0) GetComponent<Animator>().SetBool("ShowCup",true);
		else GetComponent<Animator>().SetBool("ShowCup",false);
		
		// A multiplier of 0 hides the cups entirely.
		if (cupIconSizeMultipler!=0)
		{
		size = grid.squareSize*1.3f;
		size*=cupIconSizeMultipler;
		Rect pos = new Rect();
		
		Y = (int)cupYPos;
		
		int height=15;
		for(int i=0;i<AchievementController.achievesToShow.Count;i++)
		{
			// Each cup bobs up to 15 pixels at its own rate; PingPong(i,4)+1 gives the factors 1,
			// 2, 3, 4, 5, 4, 3 for cups 0 to 6.
			Y=(int)(height*Mathf.Sin((Mathf.PingPong(i,4)+1)*Time.time));
			pos = new Rect(6+cupXPos,Screen.height/2+Y,size,size*2);
			// Each further cup shifts 3 pixels right and down, so the cups stack.
			pos.x+=i*3;
			pos.y+=i*3;
			
			GUI.Label(pos,cupNumberGui,pictureInCenter);
			GUI.Label(pos,""+(i+1),greenText);
		}
		showAchieve = true;
		
		// Only the last cup's rectangle is hit-tested; with no cups, pos stays empty and no click
		// matches. Mouse y is flipped into GUI coordinates.
		if (pos.Contains(new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y))&&!gamePaused) 
		{
			if (Input.GetMouseButtonDown(0))windowsDrawer.Show("GotAchievementWindow");
		}
		}
	}
	
	/// <summary>
	/// Places the player and enemy tallies side by side from the screen centre. Each width is its
	/// text width plus 6 and the top offset, minus its icon width, and the enemy label is then
	/// moved back left by the top offset.
	/// </summary>
	public void DrawBalanceGUI()
	{
		GUIContent g = new GUIContent(" - "+ergsCollectedOnLevel,goodCommanderGui);
		GUIContent b = new GUIContent(" - "+ergsCollectedOnLevelEnemy,badCommanderGui);

		int bnd = 6;
		int offsetEnd = bnd;
		
		int goodWidth=0;
		int badWidth=0;
		
		goodWidth = (int)greenText.CalcSize(g).x + offsetEnd - goodCommanderGui.width+grid.topOffset;
		badWidth  = (int)greenText.CalcSize(b).x + offsetEnd - badCommanderGui.width+grid.topOffset;
		
		Rect goodPos = new Rect(Screen.width/2,bnd,goodWidth, grid.topOffset-bnd*2);
		Rect badPos = new Rect(Screen.width/2+badWidth+goodWidth,bnd,badWidth, grid.topOffset-bnd*2);
		badPos.x-=grid.topOffset;
		
		GUI.Label(goodPos,g,greenText);
		GUI.Label(badPos,b,redText);
	}
	
	/// <summary>
	/// Draws the menu button.
	/// </summary>
	public void DrawMenuButton()
	{
		// Square button 6 pixels from the corner, sized to the smaller of topOffset-6 and the
		// square size.
		int deltaY=grid.topOffset-6;
		if (grid.squareSize<deltaY) deltaY = grid.squareSize;
		Rect rect = new Rect(6,6,deltaY,deltaY);
		if (GUI.Button(rect, windowsDrawer.menuIcon, dropsButton)) windowsDrawer.Show("MenuSplash");
	}
	
	/// <summary>
	/// Draws the energy in up left corner
	/// </summary>
	public void DrawEnergyGUI()
	{
		
		
		int maxOnString = 5;
		// Integer division comes before Floor: 3 energy gives one row, 7 gives two and 12 gives
		// three.
		float numberOfStrings = Mathf.Floor(currentEnergy/maxOnString) + 1;
		
		float scaleBall = 1/numberOfStrings;
		float DeltaX = 0;
		// With one row, balls are spaced a full topOffset apart; two rows space them by half of
		// it, and more rows also use half.
		if (numberOfStrings<=2) DeltaX = topOffset*scaleBall;
		else DeltaX = topOffset*0.5f;
		
		int energyCounter = currentEnergy;
		int bound = maxOnString;
		// Ball size is topOffset minus the grid offsets, or topOffset-2 when squares are smaller
		// than that, and it is capped at 100.
		int beg = grid.topOffset-grid.offsets;
		if (grid.squareSize<beg) beg = grid.topOffset-2;
		int offsetLeft = grid.topOffset/12;
		int offsetTop = grid.topOffset/12;
		
		if (beg>100) beg = 100;
		
		// Example with 7 energy and no animations: balls 1 to 5 sit at DeltaX*1 to 5. At i=5,
		// bound becomes 11, energyCounter becomes 8 and i skips 6, so balls 6 and 7 draw at slots
		// 7 and 8, leaving a gap after every five.
		for(int i=1;i<energyCounter+1+loseEnergy;i++)
		{
			float posX = DeltaX*i;
			if (i<=energyCounter+1-loseEnergy)
			{
			// The last newEnergy balls follow the grow animation's rectangle.
			if (i<energyCounter+1-newEnergy)
			{
				Rect rect = new Rect(offsetLeft+posX+grid.topOffset,offsetTop ,beg,beg);
				GUI.DrawTexture(rect,energyBallPicture, ScaleMode.StretchToFill, true, 0);
				lastGuiEnergyRect = rect;
			}
			else
			{
				if (windowsDrawer.wrongAnimTime == -1)newEnergy = 0;
				GUI.DrawTexture(new Rect(offsetLeft+posX+grid.topOffset+windowsDrawer.wrongAnimRect.x,
					offsetTop+windowsDrawer.wrongAnimRect.y,
					beg+windowsDrawer.wrongAnimRect.width ,
					beg+windowsDrawer.wrongAnimRect.height)
				,energyBallPicture, ScaleMode.StretchToFill, true, 0);
			}
			}
			else
			{
				if (windowsDrawer.shrinkAnimTime == -1)loseEnergy = 0;
				GUI.DrawTexture(new Rect(offsetLeft+posX+grid.topOffset+windowsDrawer.shrinkAnimRect.x,
					offsetTop+windowsDrawer.shrinkAnimRect.y,
					beg+windowsDrawer.shrinkAnimRect.width/2 ,
					beg+windowsDrawer.shrinkAnimRect.height/2)
				,energyBallPicture, ScaleMode.StretchToFill, true, 0);
				
			}
			
			if (i == bound)
			{
				bound+=maxOnString+1;
				energyCounter++;
				i++;
			}
		}
	}
	
	public void DrawDebugGUI()
	{
	}
	
	/// <summary>
	/// Draws the score in up right corner
	/// </summary>
	public void DrawScoreGUI()
	{
		// The font is half the top offset, but never more than half a square.
		whiteText.fontSize = grid.topOffset/2;
		if (grid.topOffset/2>grid.squareSize/2) whiteText.fontSize = grid.squareSize/2;
		
		GUIContent sc = new GUIContent(LoadMessage("score")+" "+score);
		int sizeOfString = (int)whiteText.CalcSize(sc).x;
		// Right-aligned, 6 pixels from the screen edge.
		GUI.Label(new Rect(Screen.width - sizeOfString-6,6,sizeOfString,20),sc,whiteText);
		
		
	}
	
	public void DrawFade()
	{
		// Tints the full-screen black texture by alphaFadeValue in every channel, including alpha.
		GUI.color =  new Color(alphaFadeValue,alphaFadeValue,alphaFadeValue,alphaFadeValue);
		GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height), black, ScaleMode.StretchToFill );
	}
	
	public void OnGUI()
	{
		
		if (!loading)
		{
			if (cheat==true&&GUI.Button(new Rect(10,Screen.height-60,100,50),"cheat")) windowsDrawer.Show("CheatSplash");
			
			if (Application.loadedLevel!=0&&Application.loadedLevelName!="GameCompleted")
			{
				DrawEnergyGUI();
				if (enemy==true) DrawBalanceGUI();
				DrawAchieveGUI();
				if (!gamePaused)
				{
					DrawScoreGUI();
					if (!playingSolution)DrawMenuButton();
					
				}
				
				
			}
			DrawDebugGUI();
			
			// Labels run from the last index down to 1; index 0 gets no label.
			for (int i = allSquares.Length-1; i >0 ; i--) 
			{
				Vector2 tmpPos = Pathfinder.NumberToPixel(i);
				GUI.Label(new Rect(tmpPos.x, Screen.height-tmpPos.y,squareSize,squareSize),":"+allSquares[i]);
			}
			
			//bombPicture
			if (gotBomb==true) 
			{
				GUI.DrawTexture(new Rect(6,grid.topOffset+grid.squareSize,squareSize*2,squareSize*2),bombPicture, ScaleMode.StretchToFill, true, 0);
			
				float speed = 6;
				// Pulses between 0.7 and 0.9 of a square as the sine swings.
				float scale = 1-(Mathf.Sin(Time.time*speed)+2)/10;
				// The player's world position is used as pixels, with y flipped into GUI space.
				float posx = GameObject.FindWithTag("Player").transform.position.x-grid.squareSize/2;
				float height = Screen.height;
				Rect pos = new Rect(posx,height-GameObject.FindWithTag("Player").transform.position.y-grid.squareSize/2,grid.squareSize,grid.squareSize);
				Vector2 center = pos.center;
				pos.width*=scale;
				pos.height = pos.width;
				pos.center = center;
				GUI.DrawTexture(pos,bombPicture, ScaleMode.StretchToFill, true, 0);
			}

			
			// In scene 0, pausing and resetting random-level progress on every GUI pass means the
			// next run starts fresh.
			if (Application.loadedLevel==0)
			{
				gamePaused = true;
				numberOfAI = 0;
				
				randomLevelNumber = 0;
				randomLevelWallsPercent = 10;
				randomLevelErgCount = 10;
				
				ResetLevelParameters();
			}
			else
			if (Application.loadedLevelName=="GameCompleted")
			{
				gamePaused = true;
				numberOfAI = 0;

				
			}
		}
		else
		{
			DrawLoadigScreen();
		}
		
		// The fade is drawn last, in front of everything else.
		GUI.depth = -100;
		DrawFade();
		
		
	}
		
	public void PauseGame()
	{
		gamePaused = true;
	}
	
	public void UnPauseGame()
	{
		gamePaused = false;
	}
	
	/// <summary>
	/// Change the energy on arg-value
	/// </summary>
	/// <param name='delta'>
	/// Delta-new energy.
	/// </param>
	public  void ChangeEnergy(int delta)
	{
		
		// Unlike AddEnergy and LoseEnergy, this starts no animation and requests no completion
		// check.
		currentEnergy+=delta;
		
	}
	
	/// <summary>
	/// Change the score on arg-value
	/// </summary>
	/// <param name='delta'>
	/// Delta-new score.
	/// </param>
	public  void ChangeScore(int delta)
	{
		
		score+=delta;
		
	}
	
	public void SaveLevelSolution(int[] solution)
	{
		levelsData.SetLevelSolution(solution);
	}

	/// <summary>
	/// Gets the save path.
	/// Return that path where all game saved data is stored.
	/// </summary>
	/// <returns>
	/// The save path.
	/// </returns>
	/// <param name='local'>
	/// Local - Is that file local or not
	/// </param>
	public string GetSavePath(bool local)
	{
		string path;
		// false gives the user application data folder joined with appDataPath; true gives
		// Application.dataPath, where the bundled defaults and local messages are read.
		if (local==false)
		{
			string tmpPath  = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			
			path = Path.Combine(tmpPath,appDataPath);
		}
		else path = Application.dataPath;
		return path;
	}
	
	/// <summary>
	/// Reads all files that contains game and level statistic data.
	/// </summary>
	public void LoadGameData()
	{
		// Messages are always read from the bundled file.
		gameData = GameData.Load(Path.Combine(GetSavePath(true),localFileName));
		gameData.path = localFileName;
		
		
		// The user copy is preferred. When it is missing or Load returns null, the bundled default
		// is copied into the user folder and read back from there, so the object in memory matches
		// the user file.
		if (File.Exists(Path.Combine(GetSavePath(false),achievementsDataFileName)))
		{//writable file exist - load it
		
			Achievements.achievementsData = AchievementsData.Load(Path.Combine(GetSavePath(false),achievementsDataFileName));
			if (Achievements.achievementsData==null)
			{
				//error. Load default
				Achievements.achievementsData = AchievementsData.Load(Path.Combine(GetSavePath(true),achievementsDataFileName));
				//save it
				Directory.CreateDirectory(GetSavePath(false));
				Achievements.achievementsData.Save(Path.Combine(GetSavePath(false),achievementsDataFileName));
				//load it
				Achievements.achievementsData=AchievementsData.Load(Path.Combine(GetSavePath(false),achievementsDataFileName));
			}
			Achievements.achievementsData.path = achievementsDataFileName;
		}
		else
		{//writable file was not exist
			//load default
			Achievements.achievementsData = AchievementsData.Load(Path.Combine(GetSavePath(true),achievementsDataFileName));
			//save default
			Directory.CreateDirectory(GetSavePath(false));
			Achievements.achievementsData.Save(Path.Combine(GetSavePath(false),achievementsDataFileName));
			//load it
			Achievements.achievementsData=AchievementsData.Load(Path.Combine(GetSavePath(false),achievementsDataFileName));
			//set current file data
			Achievements.achievementsData.path = achievementsDataFileName;
		}
		
		
		if (File.Exists(Path.Combine(GetSavePath(false),levelsDataFileName)))
		{//writable file exist - load it
		
			levelsData = LevelsData.Load(Path.Combine(GetSavePath(false),levelsDataFileName));
			if (levelsData==null)
			{
				//error. Load default
				levelsData = LevelsData.Load(Path.Combine(GetSavePath(true),levelsDataFileName));
				//save it
				Directory.CreateDirectory(GetSavePath(false));
				levelsData.Save(Path.Combine(GetSavePath(false),levelsDataFileName));
				//load it
				levelsData=LevelsData.Load(Path.Combine(GetSavePath(false),levelsDataFileName));
			}
			// premium comes from this controller's field.
			levelsData.premium=premium;
			levelsData.loaded = true;
			levelsData.path = levelsDataFileName;
			
		}
		else
		{//writable file was not exist
			//load default
			levelsData = LevelsData.Load(Path.Combine(GetSavePath(true),levelsDataFileName));
			//save default
			Directory.CreateDirectory(GetSavePath(false));
			levelsData.Save(Path.Combine(GetSavePath(false),levelsDataFileName));
			//load it
			levelsData=LevelsData.Load(Path.Combine(GetSavePath(false),levelsDataFileName));
			levelsData.premium=premium;
			levelsData.loaded = true;
			//set current file data
			levelsData.path = levelsDataFileName;
		}
		
		
		// Replaces achievement names and descriptions with entries from the local messages file.
		GetAchievementsFromLocal();
		
		
		if (gatherStatistic==true)
		{
		//load statistic for art metrics
			statisticData = StatisticData.Load(Path.Combine(GetSavePath(true),statisticFileName));
			statisticData.path = statisticFileName;
			StatisticManager.GameStart();
		}
		
	}
	
	public void ClearCurrentSolution()
	{
		levelsData.ResetLevelSolution();
	}

	/// <summary>
	/// Creates the user folder and seeds any missing user copies. The loaded objects are then
	/// discarded, because LoadGameData reads the files again.
	/// </summary>
	public void CheckSystemPath()
	{//создать нужные файлы. Достижения и т.д.
		
		if (!Directory.Exists(GetSavePath(false)))
		{
			Directory.CreateDirectory(GetSavePath(false));
		}
		
		if (!File.Exists(Path.Combine(GetSavePath(false),achievementsDataFileName)))
		{
			Achievements.achievementsData = AchievementsData.Load(Path.Combine(GetSavePath(true),achievementsDataFileName));
			Directory.CreateDirectory(GetSavePath(false));
			Achievements.achievementsData.Save(Path.Combine(GetSavePath(false),achievementsDataFileName));
			Achievements.achievementsData=null;
		}
		
		
		
		
		if (!File.Exists(Path.Combine(GetSavePath(false),levelsDataFileName)))
		{
			levelsData = LevelsData.Load(Path.Combine(GetSavePath(true),levelsDataFileName));
			Directory.CreateDirectory(GetSavePath(false));
			levelsData.Save(Path.Combine(GetSavePath(false),levelsDataFileName));
			levelsData=null;
		}
	}
	
	/// <summary>
	/// Saves the game data.
	/// Saves game data including statistic and gameplay parameters to appropriate file games
	/// </summary>
	public void SaveGameData()
	{
		// On the web player nothing is written. Statistics go to the data folder, while levels and
		// achievements go to the user folder.
		if (Application.isWebPlayer) return;
		if (gatherStatistic == true) statisticData.Save(Path.Combine(GetSavePath(true),statisticFileName));
		
		levelsData.Save(Path.Combine(GetSavePath(false),levelsDataFileName));
		
		Achievements.achievementsData.Save(Path.Combine(GetSavePath(false),achievementsDataFileName));
		
		
	}
	
	public void PutAchievementsInLocal()
	{
		// Appends one entry per achievement without checking existing entries, then rewrites the
		// local messages file.
		for (int i=0;i<Achievements.achievementsData.achievements.Count;i++)
		{
			//add achieve to localXML
			AchieveLocal al = new AchieveLocal();
			al.achieveId = Achievements.achievementsData.achievements[i].achieveID;
			al.achieveName = Achievements.achievementsData.achievements[i].name;
			al.achieveDescription = 
				Achievements.achievementsData.achievements[i].description;
			gameData.achievements.Add(al);
			
			
		}
		
		gameData.Save(Path.Combine(GetSavePath(true),localFileName));
	}
		
	public void GetAchievementsFromLocal()
	{
		for(int i=0;i<Achievements.achievementsData.achievements.Count;i++)
		{
			// Matches each achievement to the local entry that has the same ID.
			AchieveLocal achfind = gameData.achievements.Find(delegate(AchieveLocal achieveLocal) 
			{
			    return achieveLocal.achieveId==Achievements.achievementsData.achievements[i].achieveID;
			});
			Achievements.achievementsData.achievements[i].name = achfind.achieveName;
			Achievements.achievementsData.achievements[i].description = achfind.achieveDescription;
		}
		
	}
	
	public void OnApplicationQuit()
	{
		// Records the seconds since launch as this session's length before the final save.
		statisticData.session.Add(Time.time);
		SaveGameData();
	}
	
	public void TestAchieve()
	{
	}
	
	
	public void ShowMessage(string message)
	{
		print(message);
	}
	
	public string LoadMessage(string messID)
	{
		return gameData.GetMessage(messID);
	}
	
	public void CloseAllSplashWindow()
	{
		windowsDrawer.Close();
		UnPauseGame();
		// Marks input as blocked for the next Update.
		lockCounter=1;
	}
	/// <summary>
	/// Resets the level parameters.
	/// returns gameplay parameters to default value
	/// </summary>
	public void ResetLevelParameters()
	{
		// Energy returns to startEnergy and the tallies are cleared. This runs on every scene load
		// and before restarts.
		playingSolution = false;
		solutionSaved=false;
		enemyBlocked=false;
		currentEnergy=startEnergy;
		gamePaused = false;
		
		ergsCollectedOnLevel=0;
		ergsCollectedOnLevelEnemy=0;
	}
	
	/// <summary>
	/// Releases the camera zoom and clears random-level mode and per-level state, ready for a
	/// designed level.
	/// </summary>
	public void StartGame()
	{
		Camera.main.gameObject.GetComponent<Animator>().SetBool("zoom",false);
		
		
		
		gamePaused = false;
		checkLevelAchieve = false;
		randomLevel = false;
		enemyBlocked=false;
		ResetLevelParameters();
	}
	
	public void SaveLevelData()
	{
		// Stars are written before potentialAward is cleared; score, stars and the unlock are then
		// saved to disk.
		levelsData.UpdateStarsOnCurrentLevel(potentialAward);
		potentialAward=0;
		levelsData.SetLevelScore(score);
		
		levelsData.SetLevelStars(potentialAward);
		levelsData.UnlockNextLevel();
		
		SaveGameData();
	}
	
	public void ResetLevelData()
	{
		potentialAward=0;
		SaveGameData();
	}
	
	public void LoadNextRandomLevel()
	{
		soundManager.StopAllSounds();
		potentialAward = 0;		
		// Adds levelBonus, moves to the next random level, grows its parameters and reloads the
		// current scene.
		score+=levelBonus;
		
		Camera.main.gameObject.GetComponent<Animator>().SetBool("zoom",false);
		
		soundManager.PlaySound("level_load");
		gamePaused = false;
		checkLevelAchieve = false;
		randomLevel = true;
		
		// From number 3 onward, CalcRandomLevelProgress brings in the enemy.
		randomLevelNumber++;
		
		CalcRandomLevelProgress();
		
		enemyBlocked=false;
		checkForErgs = false;
		Application.LoadLevel (Application.loadedLevel);
		
	}

	public void LoadNextLevel()
	{
		soundManager.StopAllSounds();
		UnPauseGame();
		
		Camera.main.gameObject.GetComponent<Animator>().SetBool("zoom",false);
		
		soundManager.PlaySound("level_load");
		
		
		score+=levelBonus;
		
		playingSolution = false;
		checkLevelAchieve = false;
		randomLevel=false;
		enemyBlocked=false;
		
		
		//save data
		levelsData.UpdateStarsOnCurrentLevel(potentialAward);
		potentialAward=0;
		
		// The returned string chooses a window: "ShowLimitedSplash" opens AvaliableLevelsCompleted
		// and "NotEnoughStars" opens NotEnoughStars.
		string mess = levelsData.LoadNextLevel(Application.loadedLevelName);
		
		if (mess=="ShowLimitedSplash") 
		{
			windowsDrawer.Show("AvaliableLevelsCompleted");
		}
		if (mess=="NotEnoughStars") windowsDrawer.Show("NotEnoughStars");

		checkForErgs = false;
		
	}

	public void RestartRandomLevel()
	{
		
		soundManager.StopAllSounds();
		// Replays savedLevel in place without reloading the scene.
		grid.ResetGrid();
		
		Camera.main.gameObject.GetComponent<Animator>().SetBool("zoom",false);
		
		
		soundManager.PlaySound("level_load");
		randomLevel = true;
		ResetLevelParameters();
		UnPauseGame();
		
		GameObject generator = GameObject.Find("RandomLevelGenerator");
		LevelCreatorScript rand = (LevelCreatorScript)generator.GetComponent(typeof(LevelCreatorScript));
		rand.LoadLevel(savedLevel);
		
	}
	
	public void RestartLevel()
	{
		soundManager.StopAllSounds();
		
		Camera.main.gameObject.GetComponent<Animator>().SetBool("zoom",false);
		
		
		soundManager.PlaySound("level_load");
		playingSolution = false;
		randomLevel=false;
		enemyBlocked=false;
		
		// The reload triggers OnLevelWasLoaded, which resets energy and the tallies.
		Application.LoadLevel (Application.loadedLevel);
		
	}
	
	public void LoadMainMenu()
	{
		soundManager.StopAllSounds();
		
		soundManager.PlaySound("yes");
		enemy=false;
		numberOfAI=0;
		randomLevel=false;
		// Scene 0, where OnGUI pauses and resets random-level progress.
		Application.LoadLevel (0);
	}
	
	//another helpers
	
	/// <summary>
	/// Gets the access grid.
	/// </summary>
	public void GetAccessGrid()
	{
		gridObject = GameObject.Find("GameField");
		// Caches the grid and copies its sizes for OnGUI's labels.
		grid = (Grid)gridObject.GetComponent(typeof(Grid));
		
		squareSize = grid.squareSize;
		topOffset = grid.topOffset;
	}
	
	public void CalcRandomLevelProgress()
	{
		GameObject field = GameObject.Find("GameField");
		Grid fieldGrid = (Grid)field.GetComponent(typeof(Grid));
		
		
		// The field size is grown through PermanentData, then the grid is set to 20 by 20
		// regardless; PermanentData keeps the grown size.
		PermanentData.squareCountHorizontal=fieldGrid.squareCountHorizontal;
		PermanentData.squareCountVertical=fieldGrid.squareCountVertical;
		PermanentData.IncreaseFieldSize();
		fieldGrid.squareCountHorizontal=PermanentData.squareCountHorizontal;
		fieldGrid.squareCountVertical=PermanentData.squareCountVertical;

		fieldGrid.squareCountHorizontal =20;
		fieldGrid.squareCountVertical = 20; 
		
		// The enemy appears from the third random level on, that is, numbers 3 and up.
		if (randomLevelNumber>2&&randomLevel==true) 
		{
			numberOfAI  = 1;
			SetEnemyTrue();
		}
		else 
		{
			numberOfAI  = 0;
			SetEnemyFalse();
		}
		
		// Example: starting from 10, both values reach the cap of 25 after fifteen random levels.
		if (randomLevelWallsPercent<25) randomLevelWallsPercent++;
		
		if (randomLevelErgCount<25) randomLevelErgCount++;
		
	}
	
	public void DestroyAnotherController()
	{
		// The first controller finds itself alone and becomes original. A controller brought in by
		// a later scene sees two tagged objects and destroys itself.
		GameObject[] controllerObjects = GameObject.FindGameObjectsWithTag("GameController");
		
		if (controllerObjects.Length >1)
		{
			if (original==false)
			{
				Destroy(gameObject);
				
			}
		}
		else original=true;
		
	}
	
	
	public void OnDrawGizmos()
	{
	}
	
	public void Main()
	{
	}
}
