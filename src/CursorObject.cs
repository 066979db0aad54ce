/*
 * Runs the player's cursor on the grid. Each unpaused frame it follows the pointer, snaps to a
 * cell and picks a cursor look. A mouse release or a single-finger touch end becomes a GotClick,
 * which reads the cell's raycast hits and then grows a piece, plants a bomb or collects erg, bomb
 * or score bonus. A placement may start a delayed EnemyTurn coroutine. While the controller plays
 * a solution, Update instead feeds the stored cell numbers through the same GotClick path on a
 * timer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CursorObject: FieldObject{
	/// <summary>
	/// Each value maps to an animator "state" integer in DrawGUICursor; SetCursor picks the value
	/// each frame.
	/// </summary>
	public enum CursorType{Standart,Zoom,Drag,Mushroom,NoMushroom,Bomb,NoBomb};
	private GameObject ballPrefab, bombPrefab;
	private bool placeOnAcid=false;
	/// <summary>
	/// Set by DoAnotherEnemyTurn and used up at the start of the next unpaused Update, which starts
	/// one EnemyTurn.
	/// </summary>
	private bool needOneMoreEnemyTurn=false;
	/// <summary>
	/// Reset on each click, lowered on a "gaya" cell and raised on a "rough" cell, then added to
	/// ballCreationCost when LateUpdate charges energy; with a cost of 1, a rough cell charges 2.
	/// </summary>
	private int currentEnergyModifier=0;
	private bool thereGround=false;
	/// <summary>
	/// Cleared at the start of GotClick and set by CreateBall or PlantBomb, so later placement
	/// calls in the same click do nothing.
	/// </summary>
	private bool ballCreated=false;
	private bool noWindowsOpened;
	/// <summary>
	/// Set by CreateBall and read in LateUpdate, so the charge uses the modifier after every tag of
	/// the click has been handled.
	/// </summary>
	private bool loseEnergy=false;
	private float solutionDelay=0.5f;
	public bool solutionReadyToNextTurn=true;
	/// <summary>
	/// Counts down by deltaTime during replay; starting at solutionDelay makes the first replayed
	/// turn wait half a second.
	/// </summary>
	private float currentSolutionTimer;
	/// <summary>
	/// Cell numbers from levelsData; currentSolutionTurn indexes the next one to replay.
	/// </summary>
	private int[] currentSolution;
	private int currentSolutionTurn=0;
	private float bombDelay=1;
	private float enemy_turn_delay=0.3f;

	/// <summary>
	/// True from a placement until LateUpdate of the same frame.
	/// </summary>
	private bool doMark=false;

	public GameObject animatorObject;
	public Animator animator;
	public bool isCameraReady=false;
	public Animator currentCameraAnimator;
	/// <summary>
	/// Clicks are accepted only while the main camera's animator is in this state.
	/// </summary>
	public int cameraStateHashToCompare;

	public CursorType type;

	public CursorObject(){
		currentSolutionTimer=solutionDelay;
	}

	/// <summary>
	/// Needs an object tagged "cursor animation" and a main camera, each with an Animator, for the
	/// lookups used later each frame.
	/// </summary>
	public virtual void Awake(){
		animatorObject=GameObject.FindGameObjectWithTag("cursor animation");
		animator=animatorObject.GetComponent(typeof(Animator)) as Animator;
		transform.position=new Vector3(transform.position.x,transform.position.y,-4);
		GetAccessController();
		SolutionWriter.Init();

		currentCameraAnimator=Camera.main.gameObject.GetComponent(typeof(Animator)) as Animator;
		cameraStateHashToCompare=Animator.StringToHash("Base Layer.Play");
	}

	/// <summary>
	/// Runs after every Update, so energy for this frame's piece is charged once, with that click's
	/// full modifier.
	/// </summary>
	public virtual void LateUpdate(){
		if(loseEnergy==true){
			loseEnergy=false;
			controller.LoseEnergy(controller.ballCreationCost+currentEnergyModifier);
		}
		if(doMark)doMark=false;
	}

	public virtual void Update () {

		Vector3 pos=transform.position;
		pos.x=pos.x-controller.grid.leftOffset;

	// Set on each press, and a press while paused blocks the release click that follows.
	if(Input.GetMouseButtonDown(0))noWindowsOpened=!controller.gamePaused;
	if(controller.gamePaused==false){
		
	// An extra enemy turn waits here until the game is unpaused.
	if(needOneMoreEnemyTurn==true){
	needOneMoreEnemyTurn=false;
		StartCoroutine(EnemyTurn());	
		}

	// Prefabs are copied from the controller on the first unpaused frame; PlantBomb and CreateBall
	// use these copies.
	if(ballPrefab==null){
		ballPrefab=controller.ballPrefab;
		bombPrefab=controller.bombPrefab;
	}

	if(controller.playingSolution==false){

			Cursorize();
			SetCursor();

			// This if has no braces, so the camera check gates both the touch branch and the mouse
			// branch below.
			if(currentCameraAnimator.GetCurrentAnimatorStateInfo(0).nameHash==cameraStateHashToCompare)
			if(Application.platform==RuntimePlatform.Android||Application.platform==RuntimePlatform.IPhonePlayer){

				for(int i=0;i<Input.touchCount;i++){
				// The check is on touch 0 and needs exactly one touch, so with one finger the loop
				// runs once and fires one click.
				if(Input.GetTouch(0).phase==TouchPhase.Ended&&Input.touchCount==1)GotClick();

				}
			}
			else{

			if(Input.GetMouseButtonDown(0)){

				if(controller.gamePaused==true){
				noWindowsOpened=false;
				}

			}

			// Desktop clicks fire on release, and only when the matching press came while
			// unpaused.
			if(Input.GetMouseButtonUp(0)&&noWindowsOpened==true){
				GotClick();
			}
			}

	}
	else{
		controller.gamePaused=true;
		// When the timer reaches zero and the next turn is ready, it restarts at 0.5 s, or 1.5 s
		// while a bomb is held, and one turn is replayed.
		if(currentSolutionTimer<=0){

		if(solutionReadyToNextTurn==true){
			currentSolutionTimer=solutionDelay;
			if(controller.gotBomb==true)currentSolutionTimer=solutionDelay+bombDelay;
			DoSolutionTurn();
			}

		}
		else currentSolutionTimer-=Time.deltaTime;
	}

	}

	}

	/// <summary>
	/// Zoom beats drag, and drag beats pause. While the button is held on a cell at distance 1 from
	/// the nearest ball, only the first hit's tag decides. A tag not listed leaves the previous
	/// frame's type in place.
	/// </summary>
	public virtual void SetCursor(){
		if(controller.zooming==true)type=CursorType.Zoom;
		else if(controller.draging==true)type=CursorType.Drag;
		else if(controller.gamePaused==false){
			if(Input.GetMouseButton(0)){
				// Cursor animation runs at 0.5 while the button is held and at 5 otherwise.
				gameObject.BroadcastMessage("SetAnimationSpeed",0.5f);
				if(GetDistanceToNearestObject("ball",transform.position)==1){
					RaycastHit[] hits=PermanentData.CheckPosition(new Vector2(transform.position.x,transform.position.y));
					if(hits.Length==0)type=CursorType.Mushroom;
					else {
						switch(hits[0].transform.gameObject.tag){
						case "erg":type=CursorType.Mushroom;break;
						case "score_bonus":type=CursorType.Mushroom;break;
						case "bomb":type=CursorType.Mushroom;break;
						case "ground":type=CursorType.Mushroom;break;
						case "nothing":type=CursorType.Mushroom;break;
						case "highlight":type=CursorType.Mushroom;break;
						case "ball":
						case "wall":
						case "enemy":
						// A held bomb can go on a blocked cell (see GotClick), so such a cell
						// shows Bomb.
						if(controller.gotBomb==true)type=CursorType.Bomb;
						else type=CursorType.NoMushroom;break;
						}
					}
				}
				else type=CursorType.NoMushroom;
			}
			else {
				gameObject.BroadcastMessage("SetAnimationSpeed",5f);
				type=CursorType.Standart;
			}
		}
		else {
			gameObject.BroadcastMessage("SetAnimationSpeed",5f);
			type=CursorType.Standart;
		}
	}

	/// <summary>
	/// Does nothing in the "MainMenu" and "GameCompleted" scenes. Each turn moves the cursor to the
	/// stored cell and unpauses, since GotClick needs an unpaused game. Past the last entry it
	/// stops playback and resets the index and timer, so the next PlaySolution starts from turn 0.
	/// </summary>
	public virtual void DoSolutionTurn(){

		if(Application.loadedLevelName!="MainMenu"&&Application.loadedLevelName!="GameCompleted"){
		if(currentSolutionTurn<currentSolution.Length){

			gameObject.transform.position=grid.NumberToPixels(currentSolution[currentSolutionTurn]);
			controller.gamePaused=false;
			GotClick();
			currentSolutionTurn++;
			PlaySound("solution_turn");

		}
		else{
			controller.playingSolution=false;
			controller.gamePaused=false;
			currentSolutionTurn=0;
			currentSolutionTimer=0;
			// The turns ran while paused, so the end of the level is checked once they are over.
			controller.CallCheckLevelCompleted();
		}
		grid.FieldChanged();
		}
		}


	/// <summary>
	/// Only loads the solution and raises the flag; Update carries out the replay.
	/// </summary>
	public virtual void PlaySolution(){
		currentSolution=controller.levelsData.GetLevelSolution();
		controller.playingSolution=true;
	}

	/// <summary>
	/// Returns the first hit with the tag, or null when none matches or hits is empty.
	/// </summary>
	public virtual GameObject SearchInArray(RaycastHit[] hits,string tag){
		for(int i=0;i<hits.Length;i++){
			if(hits[i].transform.gameObject.tag==tag){
				return hits[i].transform.gameObject;
			}
			}
		return null;
		}

	/// <summary>
	/// Acts only when not loading, with the pointer inside the field or a replay running, and with
	/// no zoom, drag or pause. While a window blocks, it only clears doNotProcessCurrentClick. A
	/// placement also needs distance 1 to the nearest ball and energy above 0.
	/// </summary>
	public virtual void GotClick (){

		if(controller.loading==false){

			currentEnergyModifier=0;
			ballCreated=false;
			placeOnAcid=false;

			if(InsideField((int)Input.mousePosition.x,(int)Input.mousePosition.y)==true||controller.playingSolution==true)
		if(controller.zooming==false)
		if(controller.draging==false)
			{
		if(controller.gamePaused==false)
				if(controller.blockedByWindow==false){
		if(GetDistanceToNearestObject("ball",transform.position)==1&&controller.currentEnergy>0){
				
						currentEnergyModifier=0;

					RaycastHit[] hits=PermanentData.CheckPosition(new Vector2(transform.position.x,transform.position.y));
					bool pass=true;
					// In a tutorial the click must hit a "tutorial" object, which is marked done;
					// otherwise nothing is placed.
					if(controller.isTutorial){
					if(SearchInArray(hits,"tutorial")!=null){
					(SearchInArray(hits,"tutorial").GetComponent(typeof(TutorialScript)) as TutorialScript).Done();
						}
					else pass=false;						
					}

					// Trigger objects are marked done whether or not this is a tutorial, and
					// before the pass check.
					if(SearchInArray(hits,"tutorial_trigger")!=null){
						(SearchInArray(hits,"tutorial_trigger").GetComponent(typeof(TutorialTrigger)) as TutorialTrigger).Done();
					}
					if(pass)
						if(hits.Length==0){
						PlantBombOrCreateBall();
					}
					else{

						// Only a cell free of ball, wall and enemy takes a piece. Tags are checked
						// one by one, so one click may reach several calls, and ballCreated keeps
						// it to one piece or bomb.
						if(SearchInArray(hits,"ball")==null&&SearchInArray(hits,"wall")==null&&SearchInArray(hits,"enemy")==null){
						if(SearchInArray(hits,"acid")!=null){
							placeOnAcid=true;
							PlantBombOrCreateBall();
							}
						if(SearchInArray(hits,"tutorial")!=null){
							PlantBombOrCreateBall();
						}
						if(SearchInArray(hits,"highlight")!=null){
							PlantBombOrCreateBall();
							}
						if(SearchInArray(hits,"gaya")!=null){
							currentEnergyModifier--;
							PlantBombOrCreateBall();
							}
						if(SearchInArray(hits,"rough")!=null){
							currentEnergyModifier++;
							PlantBombOrCreateBall();
							}
						// The generator is counted before placement, so it is counted even if an
						// earlier tag in this click already placed the piece.
						if(SearchInArray(hits,"generator")!=null){

							controller.generatorsCount++;
							PlantBombOrCreateBall();
						}

						GameObject erg=SearchInArray(hits,"erg");
					if(erg!=null){
						CollectErg(erg);
						PlantBombOrCreateBall();
						}
						GameObject bomb=SearchInArray(hits,"bomb");
						if(bomb!=null){
							CollectBomb(bomb);
							// CreateBall is called directly here, so a bomb picked up on this cell
							// is kept for a later click, not planted.
							CreateBall();
						}
						GameObject bonus=SearchInArray(hits,"score_bonus");
						if(bonus!=null){
							CollectScoreBonus(bonus);
							PlantBombOrCreateBall();
						}
						}
						else if(controller.gotBomb==true)PlantBomb();
						}
			}

				}
				else controller.doNotProcessCurrentClick=false;

	}

		}
	}

	/// <summary>
	/// Returns the first hit, in hit order, whose tag equals any entry of kinds, or null; each
	/// comparison is printed.
	/// </summary>
	public virtual GameObject GameObjectsOfKind(RaycastHit[] hits,string[] kinds){
		print("Start GameObjectsOfKind - got hits: "+hits.Length);
		GameObject[] clickObjects=new GameObject[hits.Length];
		int kindsCount=0;
		for(int i=0;i<hits.Length;i++){
			print("\thit "+i+hits[i].transform.gameObject);
			string hitTag=hits[i].transform.gameObject.tag;
			for(int j=0;j<kinds.Length;j++){
				string kind=kinds[j];
				print("compare: "+hits[i]+" : "+kinds[j]+" - "+hitTag+" : "+kind);
				if(kind==hitTag){
					clickObjects[kindsCount]=hits[i].transform.gameObject;
					kindsCount++;
					print("founded, increase count: "+kindsCount);
					}
				}
			}
		if(kindsCount>0)return clickObjects[0];
		return null;
		}

	/// <summary>
	/// Left empty, so Kill on the cursor does nothing.
	/// </summary>
	public override void Kill(){}


	public virtual void DoAnotherEnemyTurn(){
		needOneMoreEnemyTurn=true;
	}

	/// <summary>
	/// After 0.3 s the enemy tries the pathfinder's next cell. It is blocked by objects named ball,
	/// wall or enemyBall, with or without "(Clone)", and an object named "acid" marks the new
	/// piece. When blocked, only the first such turn sets enemyBlocked, awards the achievement and
	/// saddens the commanders.
	/// </summary>
	public virtual IEnumerator EnemyTurn(){
		yield return new WaitForSeconds(enemy_turn_delay);
		// With the last erg taken the level is over and the enemy has no turn.
		if(controller.enemy==true&&GameObject.FindWithTag("erg")!=null)
		{
			Vector2 newPosition=Pathfinder.GetNextBallPosition();
			bool placeFree=true;
			bool enemyOnAcid=false;
			RaycastHit[] hits=PermanentData.CheckPosition(newPosition);
			if(hits.Length>0){
				for(int i=0;i<hits.Length;i++){
					string hitName=hits[i].transform.gameObject.name;
					if(hitName=="ball"||hitName=="ball(Clone)")placeFree=false;
						else if(hitName=="wall"||hitName=="wall(Clone)")placeFree=false;
						else if(hitName=="enemyBall"||hitName=="enemyBall(Clone)")placeFree=false;
    				else if(hitName=="acid")enemyOnAcid=true;
				}
			}
			if(placeFree==true){
				GameObject newBall=Instantiate(controller.enemyPrefab,newPosition,Quaternion.identity) as GameObject;
				newBall.transform.parent=gameObject.transform.parent;
				(newBall.GetComponent(typeof(EnemyBall)) as EnemyBall).sad=false;
				PlaySound("enemy_mushroom_place",true);
				grid.FieldChanged();
				if(enemyOnAcid==true){
					enemyOnAcid=false;
					(newBall.GetComponent(typeof(EnemyBall))as EnemyBall).onAcid=true;
					}
				grid.SetFunCommanders();
				controller.CallCheckLevelCompleted();
				
			}
			else if(controller.enemyBlocked==false){
				controller.enemyBlocked=true;
				Achievements.BlockEnemy();
				grid.SetSadCommanders();
			}
		}
	}

	/// <summary>
	/// Spawns an enemy piece at the given spot with no cell checks.
	/// </summary>
	public virtual void CreateEnemyBall(Vector2 position){
		PlaySound("enemy_mushroom_place",true);
		GameObject newBall=Instantiate(controller.enemyPrefab,position,Quaternion.identity) as GameObject;
		newBall.transform.parent=gameObject.transform.parent;
		grid.FieldChanged();
	}

	/// <summary>
	/// The level check, mark and field update run even when ballCreated already made CreateBall do
	/// nothing.
	/// </summary>
	public virtual void PlantBombOrCreateBall(){
		if(controller.gotBomb==true)PlantBomb();
		else CreateBall();
		controller.CallCheckLevelCompleted();
		doMark=true;
		grid.FieldChanged();
	}

	/// <summary>
	/// The sound plays even without a bomb. With one, the cell is recorded for the solution and the
	/// bomb is marked as the player's. gotBomb is cleared, acid turns on and an enemy turn starts;
	/// EnemyTurn itself checks controller.enemy.
	/// </summary>
	public virtual void PlantBomb(){
		PlaySound("plant_bomb");
		if(controller.gotBomb==true){
			SolutionWriter.AddAction(transform.position);
			GameObject newBomb=Instantiate(bombPrefab,transform.position,Quaternion.identity)as GameObject;
			newBomb.transform.parent=gameObject.transform.parent;
			ExplosionScript myExplosion=(newBomb.GetComponent(typeof(ExplosionScript)) as ExplosionScript);
			myExplosion.plantedByPlayer=true;
			
			controller.gotBomb=false;
			// The bomb is this click's placement, so no piece grows with it.
			ballCreated=true;
			gameObject.SendMessageUpwards("CallForAllFieldObjects","TurnOnAcid");
			StartCoroutine(EnemyTurn());
		}
	}

	/// <summary>
	/// Takes x and y from the camera ray's origin under the pointer, keeps z, then GridAlign snaps
	/// to a cell.
	/// </summary>
	public virtual void Cursorize(){
		Ray cursorRay=Camera.main.ScreenPointToRay(Input.mousePosition);
		Vector3 pos=transform.position;
		pos.x=cursorRay.origin.x;
		transform.position=pos;

		pos=transform.position;
		pos.y=cursorRay.origin.y;
		transform.position=pos;
		GridAlign();
	}

	public virtual void CollectBomb(GameObject bomb){
		PlaySound("get_bomb");
		controller.gotBomb=true;
		Destroy(bomb);
	}

	/// <summary>
	/// Energy is added only while ergsOnLevel is at least 1. An erg worth 6 counts as a double
	/// drop, and the score gains ergBonus rather than the erg's energy.
	/// </summary>
	public virtual void CollectErg(GameObject erg){
		ErgScript myErgScript=(erg.GetComponent(typeof(ErgScript)) as ErgScript);
		Achievements.ErgsStreak(true);
		Achievements.TotalDropsCollected();
		if(myErgScript.energy==6){
			PlaySound("get_double_erg");
			Achievements.TotalDoubleDropsCollected();
		}
		else PlaySound("get_erg");
		if(controller.ergsOnLevel>=1)controller.AddEnergy(myErgScript.energy);
		SparklesAndScore(erg.transform.position,controller.ergBonus);
		myErgScript.destroyed=true;
		Destroy(erg);
		controller.ergsCollectedOnLevel++;
	}

	public virtual void CollectScoreBonus(GameObject bonus){
		PlaySound("get_score_bonus");
		ScoreBonusScript mySBScript=(bonus.GetComponent(typeof(ScoreBonusScript)) as ScoreBonusScript);
		Achievements.GetScoreBonus(mySBScript.bonusValue);
		// The award only grows on non-random levels.
		if(!controller.randomLevel)controller.potentialAward++;
		SparklesAndScore(bonus.transform.position,mySBScript.bonusValue);
		mySBScript.destroyed=true;
		Destroy(bonus);
	}

	/// <summary>
	/// The score message is not parented, while the sparkles are put under the cursor's parent.
	/// </summary>
	public virtual void SparklesAndScore(Vector3 pos,int score){
		GameObject scoreMessage=Instantiate(controller.scoreMessagePrefab,pos,Quaternion.identity)as GameObject;
		(scoreMessage.GetComponent(typeof(ScoreMessageScript))as ScoreMessageScript).scoreValue=score;
		GameObject effect=Instantiate(controller.ergSparklesPrefab,pos,Quaternion.identity)as GameObject;
		effect.transform.parent=gameObject.transform.parent;
		controller.score=controller.score+score;
	}

	/// <summary>
	/// Records the cell for the solution and defers the energy charge to LateUpdate. An acid flag
	/// from GotClick passes to the new piece. With no enemy on the level, any pending extra enemy
	/// turn is dropped.
	/// </summary>
	public virtual void CreateBall(){
		if(ballCreated==false){
		SolutionWriter.AddAction(transform.position);
			loseEnergy=true;
			Achievements.GrowMushroom();
		GameObject newBall=Instantiate(ballPrefab,transform.position,Quaternion.identity) as GameObject;

		newBall.transform.parent=gameObject.transform.parent;
		PlaySound("mushroom_place",true);
		if(placeOnAcid==true){
			PlaySound("place_on_acid");
			placeOnAcid=false;
			(newBall.GetComponent(typeof(BallScript)) as BallScript).onAcid=true;
			}
		gameObject.SendMessageUpwards("CallForAllFieldObjects","TurnOnAcid");
		if(controller.enemy==true)StartCoroutine(EnemyTurn());
		else needOneMoreEnemyTurn=false;
		ballCreated=true;
		}
	}

	/// <summary>
	/// A held bomb turns Mushroom into Bomb and NoMushroom into NoBomb. The result is written back
	/// to type, so it lasts until SetCursor runs again.
	/// </summary>
	public virtual void DrawGUICursor(){
		if(controller.gotBomb==true){
			if(type==CursorType.NoMushroom)type=CursorType.NoBomb;
		 	if(type==CursorType.Mushroom)type=CursorType.Bomb;
		}
		switch(type){
		case CursorType.Zoom:animator.SetInteger("state",0);break;
		case CursorType.Drag:animator.SetInteger("state",1);break;
		case CursorType.Mushroom:animator.SetInteger("state",2);break;
		case CursorType.NoMushroom:animator.SetInteger("state",3);break;
		case CursorType.Bomb:animator.SetInteger("state",4);break;
		case CursorType.NoBomb:animator.SetInteger("state",5);break;
		case CursorType.Standart:animator.SetInteger("state",6);break;

		}
		
	}
	public override void SetDepth(){
		
		Vector3 pos=transform.position;
		// z is set to the camera's z plus 1.
		pos.z=Camera.main.transform.position.z+1;
		transform.position=pos;

	}
	
	/// <summary>
	/// Re-enables the component and snaps to the grid whenever gizmos are drawn.
	/// </summary>
	public override void OnDrawGizmos(){
		enabled=true;
		
		GridAlign();
		}
	public virtual void OnGUI(){
		DrawGUICursor();
		}
}
