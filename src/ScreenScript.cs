/*
 * Draws screenImage over the whole screen, clears the controller's fader flag on start, and loads
 * sceneToGo on any left mouse click.
 */
using UnityEngine;

[System.Serializable]
public class ScreenScript : MonoBehaviour {
	public Texture screenImage;
	public string sceneToGo;
	public ControllerScript controller;
	
	public virtual void Start () {
		controller = (ControllerScript)GameObject.FindWithTag ("GameController").GetComponent(typeof(ControllerScript));
		
		controller.fader = false;
	}
	
	public virtual void Update () {
		if (Input.GetMouseButtonDown(0)){
			Application.LoadLevel(sceneToGo);
		}
	}
	
	public virtual void OnGUI () {
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), screenImage);
	}	
}
