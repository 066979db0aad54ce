/*
 * Gives each decoration one random sprite, a random uniform size and a random spin, then fits it
 * to the grid without moving it to a cell.
 */
using UnityEngine;

[System.Serializable]
public class DecorScript: FieldObject{

	public Sprite[] sprites;

	public bool spriteSelected=false;

	public virtual void Awake(){
		// Clearing the flag here makes a new roll at play start, even if the editor's gizmo pass
		// already chose a sprite.
		spriteSelected=false;

		GetAccessGrid();
		SelectSprite();
	}

	public virtual void Update () {
	
	}
	
	public override void GridAlign(){
		if(accessedGrid==false){
			GetAccessGrid();
		}
		int size=grid.squareSize;
		int correct=size/2;

		ScaleToGrid();
		SetDepth();
		CheckInsideField();
		
	}

	public virtual void SelectSprite(){
		if(spriteSelected==false){
			
			spriteSelected=true;
			SpriteRenderer rend=gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
			rend.sprite=sprites[(int)Mathf.Floor(Random.Range(0,sprites.Length))];
			transform.localScale=new Vector3(transform.localScale.x*Random.Range(0.5f,1.5f),transform.localScale.y,transform.localScale.z);
			// y copies the new x, so the result is uniform, from 0.5 to 1.5 times the old x.
			transform.localScale=new Vector3(transform.localScale.x,transform.localScale.x,transform.localScale.z);
			transform.eulerAngles=new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,Random.Range(0,359.9f));
		}
	}

	public override void OnDrawGizmos(){

		if(Application.isEditor){
			GetAccessGrid();
			GridAlign();
		}
		SelectSprite();
		}
}
