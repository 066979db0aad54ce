/*
 * Keeps one camera across scene loads and sizes the orthographic view to the game field each
 * frame. The camera is centered on half the screen's width and height.
 */
using UnityEngine;

public class CameraAnimations : MonoBehaviour{
	public float sizeMultipler=1;
	private Grid grid;
	public float normalCameraSize;
	public float camSize;
	public GameObject gridObject;
	
	[HideInInspector]
	public bool original;

	public virtual void Awake(){
		DontDestroyOnLoad(transform.gameObject);
	}
	/// <summary>
	/// A camera becomes original only when it is the sole MainCamera. When more than one exists,
	/// any camera without that flag destroys itself.
	/// </summary>
	public virtual void DestroyAnotherCamera(){
		GameObject[] cams = GameObject.FindGameObjectsWithTag("MainCamera");
		if(cams.Length>1){
			if(!original){
				Destroy(gameObject);
			}
		}else{
			original=true;
		}
	}
	public virtual void Start(){
		DestroyAnotherCamera();
		gridObject=GameObject.Find("GameField");
		if(gridObject!=null){
			grid=(Grid)gridObject.GetComponent(typeof(Grid));
			grid.SetCamera();
			grid.SetCamera();
			normalCameraSize=Camera.main.orthographicSize;
		}else{
			normalCameraSize=Screen.height/2;
			Camera.main.orthographicSize=normalCameraSize*1.5f;
		}
		// This is integer division, so a 1081-pixel screen gives 540.
		normalCameraSize=Screen.height/2;
		Camera.main.orthographicSize=normalCameraSize*1;
		
		Vector3 camPosition=Camera.main.transform.position;
		camPosition.x=Screen.width/2;
		Camera.main.transform.position=camPosition;
		camPosition=Camera.main.transform.position;
		camPosition.y=Screen.height/2;
		Camera.main.transform.position=camPosition;
	}

	public virtual void Init(){
		
	}
	
	public virtual void Update(){
		if(gridObject==null){
			gridObject=GameObject.Find("GameField");
		}
		if(gridObject!=null){
			grid=(Grid)gridObject.GetComponent(typeof(Grid));
			grid.SetCamera();
			grid.SetCamera();
			// This is half of the field height plus both offsets: 600 + 40 + 60 gives 350. The
			// result is then multiplied by sizeMultipler and cut to an integer by the cast below.
			normalCameraSize=(grid.fieldHeight +grid.topOffset+grid.bottomOffset)/2 ;
		}
		int newCameraSize=(int)(normalCameraSize*sizeMultipler);
		Camera.main.orthographicSize=newCameraSize;
	}
	
	public virtual void Reset(){
		
	}
	
	public virtual void Main(){
	}
}
