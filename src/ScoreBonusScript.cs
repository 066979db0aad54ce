using UnityEngine;

[System.Serializable]
public class ScoreBonusScript : FieldObject {
	public bool destroyed;
	
	public int bonusValue = 1000;
	
	public override void Awake () {
		GetAccessGrid();
		GridAlign();
		collectable = true;
	}
	
	/// <summary>
	/// GridAlign runs every frame as well as on wake.
	/// </summary>
	public override void Update () {
		GridAlign();
	}
}
