/*
 * Keeps a weapon sprite attached to its parent ball. It picks a random weapon picture at start,
 * then each frame it copies the parent's sprite visibility, sets its height scale to its width
 * scale, places itself offset squares below the parent and takes its depth from the parent's
 * scale.
 */
using UnityEngine;
[System.Serializable]
public class WeaponBody : MonoBehaviour {
	public SpriteRenderer parentSpriteRenderer;
	public SpriteRenderer spriteRenderer;
	public float offset;

	public Grid grid;
	public ControllerScript controller;
	public BallScript owner;

	public WeaponBody(){
		offset = 0.5f;//местоположение оружия по вертикали относительно грибника. 0,5 - по центру.
	}

	public virtual void Start () {
		parentSpriteRenderer = this.transform.parent.gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		spriteRenderer = this.gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		// Expects the Grid on the grandparent and the SpriteRenderer and BallScript on the
		// parent.
		grid = this.transform.parent.parent.gameObject.GetComponent(typeof(Grid)) as Grid;
		controller = GameObject.FindWithTag("GameController").GetComponent (typeof(ControllerScript)) as ControllerScript;
		spriteRenderer.sprite = controller.goodWeaponsPicture[(int)Mathf.Floor (Random.Range (0, controller.goodWeaponsPicture.Length))];
		owner = this.transform.parent.gameObject.GetComponent (typeof(BallScript)) as BallScript;

	}
	
	public virtual void Update () {
		// Destroy takes effect at the end of the frame, so the rest of this Update still runs once
		// for a commander.
		if (owner.commander)
			Destroy (this.gameObject);
		spriteRenderer.enabled = parentSpriteRenderer.enabled;

		float newScale = this.transform.localScale.x;

	
		this.transform.localScale = new Vector3 (
			this.transform.localScale.x,
			newScale,
			this.transform.localScale.z
			);
		
		
	
		// For example, a parent at y 3 with squareSize 1 and offset 0.5 puts the weapon at y 2.5.
		float yPos = this.transform.parent.position.y - grid.squareSize * offset;
		this.transform.position = new Vector3 (
			this.transform.position.x,
			yPos,
			this.transform.position.z
			);
		
		// Depth follows the parent's width scale, so a scale of 2 gives z -0.2.
		float zPos = -0.1f * this.transform.parent.transform.localScale.x;
		
		this.transform.position = new Vector3 (
			this.transform.position.x,
			this.transform.position.y,
			zPos
			);
	}

}
