using UnityEngine;
[System.Serializable]
public class WallScript : FieldObject {
	public Sprite[] sprites;
	public bool spriteSelected = false;//если не поставить - при создании префаба каждый раз будет обновлятся текстура
	
	//EditObject
	public virtual void Awake () {
		SelectSprite ();
	}

	//EditObject
	public virtual void Update () {
	}
	
	//EditObject
	public virtual void OnMouseDown () {
	}

	//EditObject
	public virtual void SelectSprite() {
		// OnDrawGizmos runs repeatedly in the editor; the flag keeps the first random sprite
		// instead of re-rolling it.
		if (!spriteSelected) {
			spriteSelected=true;
					
			SpriteRenderer sprRendererWall = this.gameObject.GetComponent (typeof(SpriteRenderer)) as SpriteRenderer;
			// The int Random.Range excludes its maximum, so the index is 0 to Length-1; an empty
			// array throws.
			sprRendererWall.sprite = sprites [(int)Mathf.Floor (Random.Range (0, sprites.Length))];
		}
	}

	//EditObject
	public override void OnDrawGizmos() {
		if (Application.isEditor) {
			GetAccessGrid();
			GridAlign ();
		}
		
		SelectSprite ();
	}
}
