using UnityEngine;

//используется в туториалах
[System.Serializable]
public class TutorialScript : MonoBehaviour {
	public Texture picture;
	public string tutorID;
	/// <summary>
	/// Must carry a TutorialScript; Show and Done call it through GetComponent.
	/// </summary>
	public GameObject nextTutorial;
	public bool showOnLoad; //true - показывать туториал сразу после загрузки уровня.

	public bool windowOnBottom;//false - окошко будет сверху, если true - внизу.

	private Rect windowRect;
	private GUIStyle tutorialBoxStyle;
	
	private ControllerScript controller;
	private bool initialized;

	private bool activatedByTrigger;



	// Use this for initialization
	public virtual void Start () {
		Init ();
	}

	public virtual void Init() {
		// Throws if no object is tagged GameController, since GetComponent is called on the
		// result.
		controller = GameObject.FindGameObjectWithTag ("GameController").GetComponent (typeof(ControllerScript)) as ControllerScript;
		if (controller != null) {	
			if (controller.showTutorials == false)
				this.gameObject.SetActive(false);
			else {		
				if (controller.GetTutorialDone(tutorID) == false){
					controller.isTutorial = true;
					SetWindowRect ();
					
					// Update retries Init until the controller has its windows drawer.
					if (controller.windowsDrawer == null) return;
					// GUIStyle is a reference type, so this font size also changes the
					// controller's shared dropsWindow style.
					tutorialBoxStyle = controller.windowsDrawer.dropsWindow;
					// One twelfth of the window height: a 256 px window gives 21.
					tutorialBoxStyle.fontSize=(int)(windowRect.height / 12);

				}
			}
		}
	}

	// Update is called once per frame
	public virtual void Update () {

		// Start can run before controller.windowsDrawer exists, so Init is retried every frame
		// until it does, and only then is the tutorial shown or hidden.
		if (!initialized) {
			Init();
			if (controller.windowsDrawer!=null){
				initialized = true;
				if (showOnLoad == true)
					Show();				
				else if (!activatedByTrigger)
					this.gameObject.SetActive(false);
			}
		}
	}

	public virtual void ActivateByTrigger(){
		activatedByTrigger = true;
		Init ();
		Show ();
	}

	public virtual void Show() {
		if (!initialized)
			Init ();

		if (controller.showTutorials == true) {

			// A tutorial already done passes straight to the next one and removes itself, so a
			// chain resumes at its first unfinished step.
			if (controller.GetTutorialDone (tutorID) == false) {

				SetWindowRect ();
				controller.isTutorial = true;
				controller.currentTutorial = this.gameObject;
			} else {
				if (nextTutorial != null) {
					nextTutorial.SetActive (true);				
					(nextTutorial.GetComponent (typeof(TutorialScript)) as TutorialScript).Show ();
				}
				Destroy (this.gameObject);
			}
		}
	}

	public virtual void Done() {
		// isTutorial stays true only when another tutorial follows in the chain.
		controller.SetTutorialDone (tutorID);
		controller.isTutorial = false;

		if (nextTutorial!=null){
			controller.isTutorial = true;
			nextTutorial.SetActive (true);
			(nextTutorial.GetComponent(typeof(TutorialScript)) as TutorialScript).Show();

		}
		else controller.isTutorial = false;

		Destroy (this.gameObject);
	}

	/// <summary>
	/// Window is half the screen wide and a third high, centred, one square from the top or bottom.
	/// At 1024x768 with squareSize 64: 512x256 at x 256, y 64, or y 448 when on the bottom.
	/// </summary>
	private void SetWindowRect () {
		int rows = 3; //количество рядов экрана
		int columns = 2; //количество колонок экрана
		
		int heightLength = Screen.height / rows;
		int widthLength = Screen.width / columns;


		
		int xPos = (Screen.width - widthLength)/2;
		int yPos = controller.squareSize;
		if (windowOnBottom==true)
			yPos=Screen.height - (heightLength + controller.squareSize);

		windowRect = new Rect (xPos, yPos, widthLength, heightLength);
		// On screens under 800 wide or 600 high that offset is cut to a third and the size fills
		// the screen but for the same margin on the other side.
		if (Screen.width < 800) {
			windowRect.x = windowRect.x / 3;
			windowRect.width = Screen.width - windowRect.x * 2;
		}
		if (Screen.height < 600) {
			windowRect.y = windowRect.y / 3;
			windowRect.height = Screen.height - windowRect.y * 2;
		}
	}

	public virtual void OnGUI() {
		// Lower depth draws on top, so this window covers GUI drawn at higher depth.
		GUI.depth=-10;
		// Shared controller style; the font size and padding set here stay on it for other users.
		GUIStyle whiteText = controller.whiteText;	
		whiteText.fontSize = (int)(windowRect.height / 16);

		whiteText.padding=new RectOffset(20,20,20,20);


		GUI.Box (windowRect, "", tutorialBoxStyle);
		GUI.Label (windowRect, picture, whiteText);

		int imageWidth = (int)GUI.skin.GetStyle ("Label").CalcSize (new GUIContent (picture)).x;

		// Text starts after the picture plus a 20% gap: a 100 px picture pushes it 120 px right.
		imageWidth = (int)(imageWidth * 1.2f);

		//те же размеры что и у окна, но смещенные  на размер картинки
		Rect translatedRect = windowRect;
		translatedRect.x += imageWidth;
		translatedRect.width -= imageWidth;


		GUI.Label (translatedRect, controller.LoadMessage (tutorID), whiteText);

		// Bottom-right cell: right half of the width, bottom sixth of the height.
		Rect hideButtonRect = new Rect (windowRect.x+windowRect.width/2, windowRect.y+windowRect.height/6*5,windowRect.width/2, windowRect.height/6);
		
		if (GUI.Button (hideButtonRect, controller.LoadMessage ("hide_tutorial"),controller.dropsButton)) {
			controller.doNotProcessCurrentClick=true;
			
			// Hiding turns off every tutorial, not just this one; later Init calls deactivate the
			// rest.
			controller.showTutorials=false;	
			controller.isTutorial=false;
			controller.currentTutorial=null;
			controller.SetTutorialDone (tutorID);	
			Destroy (this.gameObject);
		}
	}
}
