/*
 * Makes a weapon hover around its grid-aligned start point. Awake aligns it to the grid and draws
 * random drift limits and directions, and each Update moves it one step on both axes and turns an
 * axis back once it passes its limit. The script also swaps in a weapon picture, removes the
 * object when it becomes a commander and counts down on acid until it vanishes.
 */
using UnityEngine;
[System.Serializable]
public class WeaponScript : BallScript {
	public GameObject owner;
	
	private Vector2 startPos;
	private float startZ;
	private float floatXDistance;
	private float floatYDistance;
	private int floatSpeed;
	private Vector2 floatTarget;
	private bool xPositiveMove = false;
	private bool yPositiveMove = false;

	//BallScript
	public override void Awake () {
		GetAccessGrid ();		
		GridAlign ();
		InitFloat ();
	}
	
	//InteractObject
	public virtual void InitFloat () {
		// A random factor from 0.8 to 1.2 scales each axis on its own, so the two axes usually
		// drift over different ranges.
		floatXDistance = grid.squareSize / 20 * Random.Range (0.8f, 1.2f);
		floatYDistance = grid.squareSize / 20 * Random.Range (0.8f, 1.2f);
		// The cast truncates, so every draw from 0 to 0.1 gives a speed of 2 units per second.
		floatSpeed = (int)(2 + Random.Range (0f, 0.1f));
		// startPos is taken after GridAlign, so the drift centres on the aligned cell.
		startPos = new Vector2 (this.transform.position.x, this.transform.position.y);
		
		if (Random.Range (0f, 1f) > 0.5f) {
			xPositiveMove = true;
		}
		
		if (Random.Range (0f, 1f) > 0.5f) {
			yPositiveMove = true;
		}
	}
	
	//BallScript
	public override void Update() {
		Move ();
	}

	//BallScript
	public override void Commander() {
		Destroy(this.gameObject);
	}

	//InteractObject
	void CheckFloatDistance() {
		// The check follows the move, so the object passes the limit by up to one step before
		// turning back toward its start; at 60 fps one step is about 0.033.
		if (this.transform.position.x > startPos.x + floatXDistance || this.transform.position.x < startPos.x - floatXDistance) {
			xPositiveMove = this.transform.position.x < startPos.x;
		}

		if (this.transform.position.y > startPos.y + floatYDistance || this.transform.position.y < startPos.y - floatYDistance) {
			yPositiveMove = this.transform.position.y < startPos.y;
		}
	}

	//InteractObject
	float NewPosition(bool direction) {
		float newValue = floatSpeed * Time.deltaTime;
		if (!direction) {
			newValue = 0 - newValue;
		}

		return newValue;
	}
	
	//InteractObject
	public virtual void Move() {
		this.transform.position = new Vector3 (
			this.transform.position.x + NewPosition (xPositiveMove),
			this.transform.position.y,
			this.transform.position.z
			);
		
		this.transform.position = new Vector3 (
			this.transform.position.x,
			this.transform.position.y + NewPosition (yPositiveMove),
			this.transform.position.z
			);
		
		CheckFloatDistance ();
	}

	//BallScript
	public override void GetSpriteFromController() {
		// A commander always gets the commander picture. Other objects get a random weapon picture
		// once the controller has been reached, and spriteSet stops it from changing after that.
		if (commander == false) {
			if (accessedController == true) {
				if (spriteSet == false) {
					spriteSet = true;
					(this.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer).sprite = controller.goodWeaponsPicture [(int)Mathf.Floor (Random.Range (0, controller.goodWeaponsPicture.Length))];
				}
			}
		} else {
			(this.gameObject.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer).sprite = controller.ballCommanderPicture;
		}
	}
	
	//BallScript
	public override void TurnOnAcid (){
		if (onAcid == true) {
			// Each call lowers timeLeft by one, and the object is destroyed when the count reaches
			// exactly 0.
			timeLeft--;
			
			if (timeLeft == 0) { //значит можно испарятся
				Destroy (this.gameObject);
			}
		}
	}
}
