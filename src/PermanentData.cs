/*
 * Holds grid counts that IncreaseFieldSize grows one square at a time, and the raycast helper
 * Pathfinder uses.
 */
using UnityEngine;

public static class PermanentData{
	public static int squareCountHorizontal;
	public static int squareCountVertical;
	public static GameObject gridObject;
	public static Grid grid;
	
	static PermanentData(){
	}
	
	public static void Start(){
		
	}
	
	public static void IncreaseFieldSize(){
		// Random.Range(0, 100) gives 0 to 99, so width and height are picked with equal odds; a
		// dimension already at 20 leaves the field unchanged for that call.
		if (Mathf.Floor(Random.Range(0, 100)) < 50){
			if (squareCountHorizontal < 20)
				squareCountHorizontal = squareCountHorizontal + 1;
		}else{
			if (squareCountVertical < 20)
				squareCountVertical = squareCountVertical + 1;
		}
	}
	
	public static RaycastHit[] CheckPosition(Vector2 pos){
		Vector3 tmp = new Vector3();
		tmp.x = pos.x;
		tmp.y = pos.y;
	
		RaycastHit[] hits = null;
		Ray ray = Camera.main.ScreenPointToRay(tmp);
		// The ray keeps the camera's direction through the screen point but starts at pos's x and
		// y; RaycastAll returns every collider along it.
		ray.origin = new Vector3(pos.x, pos.y, ray.origin.z);
		hits = Physics.RaycastAll(ray);
		return hits;
	}
}
