/*
 * A collectable item that adds itself to the controller's ergsOnLevel on its first Update and
 * takes itself off in OnDestroy. It realigns to the grid every frame and, in the RandomLevel
 * scene, deletes itself when a wall is in its cell.
 */
using System;
using UnityEngine;

[Serializable]
public class ErgScript : FieldObject
{
	public bool destroyed;
	public int energy = 3;
	public bool registered;

	public Vector2 scaleMultipler;

	public virtual void Awake()
	{
		collectable = true;
		gameObject.GetComponent<Animator>().speed = UnityEngine.Random.Range(0.8f, 1.2f);
	}

	public virtual void Update()
	{
		if (!registered)
		{
			registered = true;
			controller.ergsOnLevel += 1;
		}

		GridAlign();
		SetDepth();
		if (Application.loadedLevelName == "RandomLevel")
			KillErgsUnderWalls();

		// ScaleToGrid inside GridAlign has just reset the scale, so the multiplier does not
		// compound across frames.
		Vector3 scale = transform.localScale;
		scale.x = transform.localScale.x * scaleMultipler.x;
		transform.localScale = scale;

		scale = transform.localScale;
		scale.y = transform.localScale.y * scaleMultipler.y;
		transform.localScale = scale;
	}

	public virtual void KillErgsUnderWalls()
	{
		RaycastHit[] cells = PermanentData.CheckPosition(new Vector2(transform.position.x, transform.position.y));

		if (cells.Length > 0)
		{
			int i = 0;
			// The loop only moves i to the last index, so only the final hit is tested for a wall.
			while (i < cells.Length - 1)
			{
				i = i + 1;
			}

			RaycastHit lastHit = cells[i];

			if (lastHit.transform.gameObject.tag == "wall")
				Destroy(gameObject);
		}
	}

	public override void OnDestroy()
	{
		// Only an item that has counted itself takes itself off the count.
		if (controller != null && registered)
			controller.ergsOnLevel -= 1;
	}
}
