/*
 * A bomb that destroys itself once its animator reaches the endOfExplosion state. Only then does
 * OnDestroy flag the grid for refresh, fire the camera's explosion trigger, spawn explosionPrefab
 * with its sound, and destroy every wall, enemy or ball in the bomb's own cell.
 */
using System;
using UnityEngine;

[Serializable]
public class ExplosionScript : FieldObject
{
	public bool plantedByPlayer;
	public GameObject explosionPrefab;
	public bool playSound = true;
	private bool exploding;

	public virtual void Awake()
	{
	}

	public virtual void Update()
	{
		if (controller == null)
			GetAccessController();

		Animator animator = gameObject.GetComponent<Animator>();
		int endOfExplosion = Animator.StringToHash("Base Layer.endOfExplosion");
		int currentState = animator.GetCurrentAnimatorStateInfo(0).nameHash;

		// The bomb removes itself when its animation reaches endOfExplosion. OnDestroy then
		// performs the blast; a bomb removed with its scene or field does not blow up.
		if (currentState == endOfExplosion)
		{
			exploding = true;
			Destroy(gameObject);
		}
	}

	public virtual void DoExplosion()
	{
		Camera.main.gameObject.GetComponent<Animator>().SetTrigger("explosion");
		Vector3 explosionPosition = transform.position;
		// The effect spawns 5 units lower on z than the bomb.
		explosionPosition.z -= 5;

		Instantiate(explosionPrefab, explosionPosition, Quaternion.identity);

		// playSound gates only this sound; the per-target sounds in OnDestroy always play.
		if (playSound == true)
			controller.soundManager.PlaySound("explosion");
	}

	public override void OnDestroy()
	{
		if (!exploding)
			return;
		grid.refreshField = true;
		RaycastHit[] cells = PermanentData.CheckPosition(new Vector2(transform.position.x, transform.position.y));

		DoExplosion();

		if (cells.Length > 0)
		{
			int i = 0;
			while (i < cells.Length)
			{
				string hitTag = cells[i].transform.gameObject.tag;
				if (hitTag == "wall")
				{
					print("Explode a wall");
					controller.soundManager.PlaySound("wall_destroy");
					// Achievement counters advance only for player-planted bombs, and only for
					// walls and enemies, never for destroyed balls.
					if (plantedByPlayer == true)
						Achievements.TotalWallsExploded();
					Destroy(cells[i].transform.gameObject);
				}
				else if (hitTag == "enemy")
				{
					print("Explode an enemy");
					controller.soundManager.PlaySound("enemy_destroy");
					if (plantedByPlayer == true)
						Achievements.TotalEnemyesExploded();
					Destroy(cells[i].transform.gameObject);
				}
				else if (hitTag == "ball")
				{
					print("Explode a ball");
					controller.soundManager.PlaySound("player_destroy");
					Destroy(cells[i].transform.gameObject);
				}

				i = i + 1;
			}
		}
	}
}
