/*
 * Makes this child copy its parent's sprite and visibility each frame and sit offset grid squares
 * below the parent. The parent must have a SpriteRenderer and the grandparent a Grid.
 */
using UnityEngine;

public class BodyScript : MonoBehaviour{

	public SpriteRenderer parentSpriteRenderer;
	public SpriteRenderer spriteRenderer;
	public float offset = 0.5f;
	public Grid grid;
	
	public virtual void Start(){
		parentSpriteRenderer=(SpriteRenderer)transform.parent.gameObject.GetComponent(typeof(SpriteRenderer));
		spriteRenderer=(SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer));
		grid=(Grid)transform.parent.parent.gameObject.GetComponent(typeof(Grid));
	}
	
	public virtual void Update(){
		spriteRenderer.enabled=parentSpriteRenderer.enabled;
		spriteRenderer.sprite=parentSpriteRenderer.sprite;
		Vector3 newPosition=transform.position;
		// With squareSize 64 and offset 0.5, it sits 32 units below the parent.
		newPosition.y=transform.parent.position.y-grid.squareSize*offset;
		transform.position=newPosition;
	}
}
