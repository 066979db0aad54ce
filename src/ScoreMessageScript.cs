/*
 * Shows a score number that floats up from its object's screen position and slows down. It fades
 * from yellow (positive) or red toward translucent white over time seconds, then destroys its
 * object.
 */
using UnityEngine;

[System.Serializable]
public class ScoreMessageScript : MonoBehaviour {
	public float time = 1;
	
	private float speed = 3;
	private float friction = 1.1f;
	
	public int scoreValue;
	private float timeLeft;
	private float timeLeftNormalized;
	
	private ControllerScript controller;
	private GUIStyle style;
	private Color startColor;
	private Color endColor = Color.white;
	private Rect drawRect;
	
	/// <summary>
	/// timeLeft is taken from time again in Start, once the serialized time is set.
	/// </summary>
	public ScoreMessageScript () {
		timeLeft = time;
	}
	
	public virtual void Start () {
		timeLeft = time;
		controller = (ControllerScript)GameObject.FindWithTag ("GameController").GetComponent(typeof(ControllerScript));
		style = new GUIStyle(controller.whiteText);
		
		drawRect.width = controller.whiteText.CalcSize(new GUIContent(string.Empty + scoreValue)).x;
		drawRect.height = controller.whiteText.CalcSize(new GUIContent(string.Empty + scoreValue)).y;
		// WorldToScreenPoint measures y from the bottom and GUI from the top, so the centre's y is
		// flipped.
		drawRect.center = Camera.main.WorldToScreenPoint (transform.position);
		Vector2 center = drawRect.center;
		center.y = Screen.height - drawRect.center.y;
		drawRect.center = center;
		
		endColor.a = 0.3f;
		
		if (scoreValue > 0)
			startColor = Color.yellow;
		else
			startColor = Color.red;
	}
	
	public virtual void Update () {
		timeLeft -= Time.deltaTime;
		// This value is 0 when the message starts and 1 when it runs out.
		timeLeftNormalized = Mathf.InverseLerp(time, 0, timeLeft);
		Vector2 center = drawRect.center;
		// Moving the GUI rect up means lowering y; dividing speed by 1.1 each frame gives 3, 2.73,
		// 2.48 pixels and so on, about 33 pixels in all.
		center.y = drawRect.center.y - speed;
		drawRect.center = center;
		speed /= friction;
		
		if (timeLeft < 0) {
			Destroy(gameObject);
		}
	}
	
	public virtual void OnGUI () {
		style.normal.textColor = Color.Lerp(startColor, endColor, timeLeftNormalized);
		GUI.Label(drawRect, string.Empty + scoreValue, style);
	}
}
