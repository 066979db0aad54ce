using UnityEngine;

/// <summary>
/// A seeker and the target it goes for, as Pathfinder.FindTarget picks them.
/// </summary>
public class ObjectsPair
{
	public GameObject firstObject;
	public GameObject secondObject;

	public ObjectsPair(GameObject first, GameObject second)
	{
		firstObject = first;
		secondObject = second;
	}
}
