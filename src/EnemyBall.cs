/*
 * An enemy piece built on BallScript. On Awake it registers with the ControllerScript and settles
 * whatever shares its cell: it takes an uncollected erg at a score cost to the player, it removes
 * itself and gives the cursor another enemy turn if that erg is already destroyed, and it removes
 * a score bonus. Each Update then picks its sprite from the mouseover, commander and sad state.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyBall : BallScript
{
	public bool sad;

	public override void Awake()
	{
		if (controller != null)
		{
			controller.SetEnemyTrue();
		}
		else
		{
			GetAccessController();
			controller.SetEnemyTrue();
		}

		// Every hit in the enemy's cell except other enemies is handled here, and tags other than
		// erg and score_bonus are left untouched.
		RaycastHit[] cells = PermanentData.CheckPosition(new Vector2(transform.position.x, transform.position.y));

		if (cells.Length > 0)
		{
			int i = 0;
			while (i < cells.Length)
			{
				GameObject go = cells[i].transform.gameObject;
				GameObject controllerObj = GameObject.Find("GameController");
				ControllerScript con = controllerObj.GetComponent<ControllerScript>();

				if (go.tag != "enemy")
				{
					if (go.tag == "erg")
					{
						ErgScript ergScript = go.GetComponent<ErgScript>();
						if (!ergScript.destroyed)
						{
							GameObject scoreMessage = (GameObject)Instantiate(con.scoreMessagePrefab, go.transform.position, Quaternion.identity);
							ScoreMessageScript scoreScript = scoreMessage.GetComponent<ScoreMessageScript>();
							// The message shows, negated, the same amount that is subtracted from
							// con.score below: an ergBonus of 10 shows -10.
							scoreScript.scoreValue = -con.ergBonus;

							GameObject prefab = (GameObject)Instantiate(con.ergSparklesPrefab, go.transform.position, Quaternion.identity);
							prefab.transform.parent = go.transform.parent;
							Destroy(go);
							con.score -= con.ergBonus;

							PlaySound("enemy_gets_erg");

							con.ergsCollectedOnLevelEnemy++;
							// The enemy's count is raised before the level-completion check runs,
							// so that check includes this erg.
							con.CallCheckLevelCompleted();
						}
						else
						{
							CursorObject cursor = GameObject.Find("Cursor").GetComponent<CursorObject>();
							Destroy(gameObject);
							cursor.DoAnotherEnemyTurn();
						}
					}
					else if (go.tag == "score_bonus")
					{
						PlaySound("enemy_gets_score_bonus");
						GameObject prefab = (GameObject)Instantiate(con.ergSparklesPrefab, go.transform.position, Quaternion.identity);
						prefab.transform.parent = go.transform.parent;
						Destroy(go);
					}
				}

				i++;
			}
		}
	}

	public override void Commander()
	{
		if (sad == false)
		{
			if (controller != null)
			{
				if (mouseover == true)
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderPictureDown;
				else
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderPicture;
			}
			else
			{
				GetAccessController();
				if (mouseover == true)
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderPictureDown;
				else
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderPicture;
			}

			commander = true;

			// Only the non-sad path sets commander; SetDepth subtracts depthLayer from z, so 15
			// sets commanders apart from pieces on the same row.
			depthLayer = 15;
		}
		else
		{
			GetAccessController();
			if (mouseover == true)
				gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderSadPictureDown;
			else
				gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderSadPicture;
		}
	}

	/// <summary>
	/// Acts only once Commander has set commander. It picks the happy sprite pair, using the Down
	/// one under the mouse, and clears the sad flag that SadCommander sets.
	/// </summary>
	public virtual void FunCommander()
	{
		if (commander == true)
		{
			if (controller != null)
			{
				if (mouseover == true)
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderPictureDown;
				else
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderPicture;
			}
			else
			{
				GetAccessController();
				if (mouseover == true)
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderPictureDown;
				else
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderPicture;
			}

			sad = false;
		}
	}

	public virtual void SadCommander()
	{
		if (commander == true)
		{
			PlaySound("enemy_blocked");

			if (controller != null)
			{
				if (mouseover == true)
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderSadPictureDown;
				else
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderSadPicture;
			}
			else
			{
				GetAccessController();
				if (mouseover == true)
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderSadPictureDown;
				else
					gameObject.GetComponent<SpriteRenderer>().sprite = controller.enemyCommanderSadPicture;
			}

			sad = true;
		}
	}

	public override void Update()
	{
		if (commander == false)
		{
			if (mouseover == true)
				GetComponent<SpriteRenderer>().sprite = controller.enemyPictureDown[randomSpriteNumber];
			else
				GetComponent<SpriteRenderer>().sprite = controller.enemyPicture[randomSpriteNumber];
		}

		if (scaled == true)
			ScaleToAge();

		GetSpriteFromController();
		// Cleared every frame, so mouseover reads true only if something set it again since the
		// previous Update.
		mouseover = false;
	}

	public override void TurnOnAcid()
	{
		if (onAcid == true)
		{
			timeLeft -= 1;
			PlaySound("acid_hurt");
			// Only the call that brings timeLeft to exactly 0 kills: starting from 3, the third
			// call under acid destroys the enemy.
			if (timeLeft == 0)
			{
				Destroy(gameObject);
				PlaySound("acid_kill");
			}
		}
	}

	public override void GetSpriteFromController()
	{
		if (accessedController == true)
		{
			if (!commander)
			{
				if (!spriteSet)
				{
					spriteSet = true;
					// Both bounds are ints, so the upper one is excluded and four pictures give 0
					// to 3. spriteSet makes this choice once per enemy.
					randomSpriteNumber = (int)Mathf.Floor(UnityEngine.Random.Range(0, controller.enemyPicture.Length));
					GetComponent<SpriteRenderer>().sprite = controller.enemyPicture[randomSpriteNumber];
				}
			}
			else
			{
				// Commanders rerun Commander each frame, so their sprite follows mouseover and
				// sad.
				Commander();
			}
		}
	}
}
