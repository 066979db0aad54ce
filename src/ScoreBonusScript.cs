/*
 * Collectable field object with a bonusValue of 1000 that realigns itself to the grid every frame.
 */
using UnityEngine;

[System.Serializable]
public class ScoreBonusScript : FieldObject {
	public bool destroyed;
	
	public int bonusValue = 1000;
	
	public virtual void Awake () {
		GetAccessGrid();
		GridAlign();
		collectable = true;
	}
	
	public virtual void Update () {
		GridAlign();
	}
}
