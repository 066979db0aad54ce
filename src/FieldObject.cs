/*
 * Base class for pieces on the game field. It finds the Grid on GameField and the ControllerScript
 * on GameController, snaps the object to a cell centre, scales it to the cell size, clamps it
 * inside the field and sets its z from depthLayer and its row. Start aligns once and flags
 * grid.refreshField, as OnDestroy also does, and in the editor OnDrawGizmos repeats the alignment
 * periodically. It also plays sounds through the controller and offers cell-based distance
 * searches by tag.
 */
using System;
using UnityEngine;

[Serializable]
public class FieldObject : MonoBehaviour
{
	[Serializable]
	public enum FieldObjectType
	{
		Obstracle = 0,
		Mushroom = 1,
		Ground = 2,
		Item = 3,
		Decor = 4
	}

	public int currentRate;
	/// <summary>
	/// OnDrawGizmos counts calls in currentRate and realigns once it exceeds this value; with 15,
	/// alignment runs on every 17th call.
	/// </summary>
	public int editorRefreshRate = 15;

	public FieldObjectType fieldObjectType;

	private GameObject gridObject;

	public AudioSource soundSource;

	public float depthLayer = 0;
	[HideInInspector]
	public float lineDepth = 0;
	public GameObject controllerObject;
	[HideInInspector]
	public Grid grid;

	[HideInInspector]
	public bool savedCoordinates;

	[HideInInspector]
	public ControllerScript controller;

	[HideInInspector]
	public bool accessedGrid = false;
	[HideInInspector]
	public bool accessedController = false;

	[HideInInspector]
	public bool doNotScale;
	[HideInInspector]
	public bool scaled;

	[HideInInspector]
	public bool collectable = false;

	private bool living = true;

	[HideInInspector]
	public Vector2 scaleAnimMultipler;

	public virtual void Start()
	{
		GetAccessGrid();
		GridAlign();
		grid.refreshField = true;
	}

	public virtual void OnDestroy()
	{
		living = false;
		grid.refreshField = true;
	}

	public virtual void OnLevelWasLoaded()
	{
		SetDepth();
	}

	public virtual void CheckInsideField()
	{
		// An object past an edge is moved to half a cell inside it. squareSize is an int, so 64
		// gives 32 and 65 also gives 32.
		int offset = grid.squareSize / 2;

		if (transform.position.x < grid.leftOffset)
		{
			Vector3 position = transform.position;
			position.x = grid.leftOffset + offset;
			transform.position = position;
		}

		if (transform.position.x > (grid.leftOffset + grid.fieldWidth))
		{
			Vector3 position = transform.position;
			position.x = grid.leftOffset + grid.fieldWidth - offset;
			transform.position = position;
		}

		if (transform.position.y < grid.bottomOffset)
		{
			Vector3 position = transform.position;
			position.y = grid.bottomOffset + offset;
			transform.position = position;
		}

		if (transform.position.y > (grid.bottomOffset + grid.fieldHeight))
		{
			Vector3 position = transform.position;
			position.y = grid.bottomOffset + grid.fieldHeight - offset;
			transform.position = position;
		}
	}

	public virtual void CheckInit()
	{
		if (controller == null)
			GetAccessController();

		// PlaySound relies on this step, which calls controller.Init whenever soundManager is
		// still null.
		if (controller.soundManager == null)
			controller.Init();
	}

	public virtual float GetLineDepth()
	{
		int pixels = grid.PixelsToNumber(transform.position);

		// The quotient is the row value that SetDepth adds to z.
		return Mathf.Floor(pixels / grid.squareCountHorizontal);
	}

	public virtual void PlaySound(string soundName)
	{
		CheckInit();
		controller.soundManager.PlaySound(soundName);
	}

	public virtual void PlaySound(string soundName, bool randomPitch)
	{
		CheckInit();
		controller.soundManager.PlaySound(soundName, randomPitch);
	}

	public virtual void Kill()
	{
		Destroy(gameObject);
	}

	public virtual void GetAccessGrid()
	{
		// Each call also resets scaleAnimMultipler to (1, 1) and refreshes the controller
		// reference.
		scaleAnimMultipler.x = 1;
		scaleAnimMultipler.y = 1;

		gridObject = GameObject.Find("GameField");
		grid = gridObject.GetComponent<Grid>();
		accessedGrid = true;

		GetAccessController();
	}

	public virtual void GetAccessController()
	{
		controllerObject = GameObject.Find("GameController");
		controller = controllerObject.GetComponent<ControllerScript>();
		accessedController = true;
	}

	public virtual bool InsideField(int x, int y)
	{
		if (grid == null)
		{
			grid = GameObject.Find("GameField").GetComponent<Grid>();
			accessedGrid = true;
		}

		// All comparisons are strict, so a point exactly on an edge counts as outside: with
		// leftOffset 0 and fieldWidth 640, x 0 and x 640 both fail.
		return (x > grid.leftOffset && x < (grid.leftOffset + grid.fieldWidth) &&
			y > grid.bottomOffset && y < (grid.bottomOffset + grid.fieldHeight));
	}

	public virtual int GetGridDistance(Vector3 pointA, Vector3 pointB)
	{
		float distanceXMax = Mathf.Max(pointA.x, pointB.x);
		float distanceXMin = Mathf.Min(pointA.x, pointB.x);
		float distanceX = distanceXMax - distanceXMin;

		float distanceYMax = Mathf.Max(pointA.y, pointB.y);
		float distanceYMin = Mathf.Min(pointA.y, pointB.y);
		float distanceY = distanceYMax - distanceYMin;

		float distanceXCell = distanceX / grid.squareSize;
		float distanceYCell = distanceY / grid.squareSize;

		// The x and y gaps are summed in cells and then rounded: gaps of 96 and 32 with a cell of
		// 64 give 1.5 + 0.5 = 2. Mathf.Round takes .5 to the even number, so a lone 32 gap gives
		// 0.
		int distanceSummCell = (int)Mathf.Round(distanceXCell + distanceYCell);

		// The result is never below 1, even for two identical points.
		if (distanceSummCell == 0)
			distanceSummCell = 1;

		return distanceSummCell;
	}

	public virtual int GetDistanceToNearestObject(string findTag, Vector3 position)
	{
		// Distances of 1000 or more are reported as 1000. Since GetGridDistance never returns less
		// than 1, a result of 0 means only that no object had the tag.
		int dist = 1000;
		int result;
		GameObject[] objs = GameObject.FindGameObjectsWithTag(findTag);
		if (objs.Length > 0)
		{
			for (int i = 0; i < objs.Length; i++)
			{
				int delta = GetGridDistance(objs[i].transform.position, position);
				if (delta < dist)
					dist = delta;
			}

			result = dist;
		}
		else
		{
			print("Error! No such objects!!!");
			result = 0;
		}

		return result;
	}

	public virtual GameObject FindNearestObjectWithTag(string findTag, Vector3 position)
	{
		int dist = 1000;
		GameObject nearestObj = null;

		GameObject[] objs = GameObject.FindGameObjectsWithTag(findTag);

		for (int i = 0; i < objs.Length; i++)
		{
			int delta = GetGridDistance(objs[i].transform.position, position);
			if (delta < dist)
			{
				dist = delta;
				nearestObj = objs[i];
			}
		}

		// Returns null when no object has the tag or every one is 1000 or more cells away; on ties
		// the object found first wins.
		return nearestObj;
	}

	public virtual void ScaleToGrid()
	{
		Vector3 scale;

		if (!doNotScale)
		{
			scale = transform.localScale;
			scale.x = grid.squareSize;
			transform.localScale = scale;

			scale = transform.localScale;
			// y and z copy x, so the object becomes squareSize on each axis. Under a parent, x and
			// y are divided by the grid's scale, but z is not.
			scale.y = transform.localScale.x;
			transform.localScale = scale;

			scale = transform.localScale;
			scale.z = transform.localScale.x;
			transform.localScale = scale;

			if (transform.parent != null)
			{
				scale = transform.localScale;
				scale.x = transform.localScale.x / grid.transform.localScale.x;
				transform.localScale = scale;

				scale = transform.localScale;
				scale.y = transform.localScale.y / grid.transform.localScale.y;
				transform.localScale = scale;
			}
		}
		else
		{
			scale = transform.localScale;
			scale.x = 1.0f;
			transform.localScale = scale;

			scale = transform.localScale;
			scale.y = 1.0f;
			transform.localScale = scale;

			scale = transform.localScale;
			scale.z = 1.0f;
			transform.localScale = scale;
		}

		// EnemyBall.Update checks this flag before calling ScaleToAge.
		scaled = true;
	}

	public virtual void GridAlign()
	{
		if (accessedGrid == false)
			GetAccessGrid();

		int squareSize = grid.squareSize;
		int halfSquare = squareSize / 2;

		float valuex = transform.position.x - grid.leftOffset;
		float valuey = transform.position.y - grid.bottomOffset;

		// C# % keeps the dividend's sign, so the value snaps toward leftOffset. For example,
		// leftOffset 10, squareSize 64 and x 150 give 140 - 12 = 128, plus 10 plus 32 = 170, a cell
		// centre.
		float deltax = valuex % squareSize;
		float deltay = valuey % squareSize;

		if (deltax != 0)
			valuex -= deltax;
		if (deltay != 0)
			valuey -= deltay;

		valuex += grid.leftOffset;
		valuey += grid.bottomOffset;

		Vector3 position = transform.position;
		valuex += halfSquare;
		position.x = valuex;
		transform.position = position;

		position = transform.position;
		valuey += halfSquare;
		position.y = valuey;
		transform.position = position;

		// Scaling, depth and clamping run after the snap, and CheckInsideField may move the object
		// again without re-running SetDepth.
		ScaleToGrid();
		SetDepth();
		CheckInsideField();
	}

	public virtual void SetDepth()
	{
		if (InsideField((int)transform.position.x, (int)transform.position.y) == true)
		{
			lineDepth = GetLineDepth();

			Vector3 position = transform.position;
			// z becomes grid z - 25 - depthLayer + lineDepth, so grid z 0, depthLayer 15 and row 3
			// give -37. Outside the field, z is left as it was.
			position.z = grid.gameObject.transform.position.z - 25;
			transform.position = position;

			position = transform.position;
			position.z = transform.position.z - depthLayer;
			transform.position = position;

			position = transform.position;
			position.z = transform.position.z + lineDepth;
			transform.position = position;
		}
	}

	public virtual void DoNotScale()
	{
		doNotScale = true;
	}

	public virtual void OnDrawGizmos()
	{
		if (Application.isEditor)
		{
			if (currentRate > editorRefreshRate)
			{
				GetAccessGrid();
				GridAlign();

				currentRate = 0;
			}
			else
			{
				currentRate += 1;
			}
		}
	}
}
