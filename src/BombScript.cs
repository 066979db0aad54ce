/*
 * A field object that is marked collectable as soon as it wakes.
 */
using UnityEngine;

public class BombScript : FieldObject{
	
	public virtual void Awake(){
		collectable=true;
	}

	public virtual void Update () {
	}
	
	public virtual void OnMouseDown(){
	}
}
