/*
 * Builds a random grid level of walls, a player, pickups, a bonus and, when enabled, an enemy, and
 * converts the grid's contents to and from a SavedLevel array of integer codes. Update calls
 * Generate once after the controller and grid have been reached. Generate clears the grid, walls
 * the outer edge, scatters wall shapes, places the player near the centre, then places pickups by
 * step distance from the player and from earlier pickups, and saves the result to the controller.
 * Occupancy is tested throughout by raycasting at a square's position through CheckNumber.
 * distancesMap is shared by CreateAtNumber, CreateErgs, SetDistances and ShowWeights, and Generate
 * must allocate it before any of them run.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;


[System.Serializable]
public class LevelCreatorScript : FieldObject
{
    public GameObject fieldObject;
	/// <summary>
	/// Percent of the field to fill with maze walls; Generate replaces it from the controller
	/// before CreateMaze reads it.
	/// </summary>
	private int wallsPercent = 10;

	/// <summary>
	/// Remaining wall budget for CreateMaze, reduced by each shape's cell count; it can end below
	/// zero.
	/// </summary>
	private int wallsLeftToUse;
	/// <summary>
	/// Number of pickups CreateErgs tries to place; Generate overwrites it from the controller.
	/// </summary>
	public int ergCount = 10;
	/// <summary>
	/// Step distance for CreateErgs' first pickup: with the default 3, the first pickup lands
	/// exactly three moves from the player's square.
	/// </summary>
	private int energyLeft = 3;
	private int energyStart = 3;

	private Vector2 playerStartPos;
	private int playerStartPosNumber;

	/// <summary>
	/// Per-square working values: -100 marks the player square until CreateErgs turns it into 0, 0
	/// marks distance sources, -10 other occupied squares, -1 empty squares not yet reached, and
	/// positive values the step count from the nearest source.
	/// </summary>
	private int[] distancesMap;
	/// <summary>
	/// Per-square codes from the last SaveLevel call, indexed by square number like distancesMap.
	/// </summary>
	public int[] levelData;

    /// <summary>
    /// Set after the first Generate, so Update builds only one level.
    /// </summary>
    private bool created = false;
    private bool bordersCreated = false;
    private bool mazeCreated = false;
    private bool playerCreated = false;
    private bool ergsCreated = false;

	public virtual void Awake()
	{
	}

	public virtual void Update()
	{
		controller.randomLevel = true;
		
		// Generation waits for the first frame where both accessedController and accessedGrid are
		// true; after that only randomLevel is set each frame.
		if (!created && accessedController && accessedGrid)
		{
			Generate();
			created = true;
		}
	}

	/// <summary>
	/// The order of steps matters: distancesMap must exist before the player is created, because
	/// CreateAtNumber writes the player marker into it, and fieldObject must be set before any
	/// object is parented under it. The player goes in before CreateErgs, which measures pickup
	/// spacing from the player's square.
	/// </summary>
	public virtual void Generate()
	{
		
		grid.KillContent();
		
		wallsPercent = controller.randomLevelWallsPercent;
		ergCount = controller.randomLevelErgCount;
		
		distancesMap = new int[grid.squareCountHorizontal*grid.squareCountVertical];
		fieldObject = grid.gameObject;
		
		Pathfinder.RefreshFieldData();
		
		MakeBorders();
		
		CreateMaze();
		
		SetPlayer("player");
		
		CreateErgs();
		CreateBonus();
		
		// The enemy is placed only when numberOfAI is above zero, and after the pickups, so it
		// plays no part in their spacing.
		if(controller.numberOfAI > 0) SetPlayer("enemy");
		
		Pathfinder.RefreshFieldData();
		
		// The layout is captured as integer codes right after generation and kept on the
		// controller.
		controller.savedLevel = SaveLevel();
		
		grid.SetCommanders();
	}
	
	/// <summary>
	/// Rebuilds a level from codes: index i of fieldData is square number i, and each code 1 to 11
	/// maps to the type SaveLevel writes for it; 0 and any other value leave the square empty. A
	/// player code needs distancesMap already allocated, since CreateAtNumber writes into it.
	/// </summary>
	public virtual void LoadLevel(SavedLevel savedLevel)
	{
		grid.KillContent();
		for(int i = 0; i < savedLevel.fieldData.Length; i++)
		{
			int readedData = savedLevel.fieldData[i];
			if(readedData == 1) CreateAtNumber(i,"player");
			else if(readedData == 2) CreateAtNumber(i,"wall");
			else if(readedData == 3) CreateAtNumber(i,"enemy");
			else if(readedData == 4) CreateAtNumber(i,"erg");
			else if(readedData == 5) CreateAtNumber(i,"doubleErg");
			else if(readedData == 6) CreateAtNumber(i,"acid");
			else if(readedData == 7) CreateAtNumber(i,"gaya");
			else if(readedData == 8) CreateAtNumber(i,"rough");
			else if(readedData == 9) CreateAtNumber(i,"bomb");
			else if(readedData == 10) CreateAtNumber(i,"plantedBomb");
			else if(readedData == 11) CreateAtNumber(i,"bonus");
		}
		
		grid.SetCommanders();
		controller.checkForErgs = true;
		controller.fader = false;
	}
	
	/// <summary>
	/// Raycasts each square and records one code per square from the name of the object it hits;
	/// Unity names instantiated copies with a (Clone) suffix, so both plain and cloned names are
	/// listed.
	/// </summary>
	public virtual SavedLevel SaveLevel()
	{
		levelData = new int[grid.squareCountHorizontal*grid.squareCountVertical];
		for(int i = 0; i < levelData.Length; i++)
		{
			RaycastHit[] hits = PermanentData.CheckPosition(Pathfinder.NumberToPixel(i));
			
			if(hits.Length > 0)
			{
				// With several hits on one square, the last hit whose name is listed decides the
				// code; unlisted names leave the array's default 0.
				foreach(RaycastHit hit in hits)
				{
					switch(hit.transform.gameObject.name)
					{
						case "ball":{ levelData[i] = 1; } break;
						case "ball(Clone)":{ levelData[i] = 1; } break;

						case "wall":{ levelData[i] = 2; } break;
						case "wall(Clone)":{ levelData[i] = 2; } break;

						case "enemyBall":{ levelData[i] = 3; } break;
						case "enemyBall(Clone)":{ levelData[i] = 3; } break;

						case "erg":{ levelData[i] = 4; } break;
						case "erg(Clone)":{ levelData[i] = 4; } break;

						case "doubleErg":{ levelData[i] = 5; } break;
						case "doubleErg(Clone)":{ levelData[i] = 5; } break;

						case "acid":{ levelData[i] = 6; } break;
						case "acid(Clone)":{ levelData[i] = 6; } break;

						case "gaya":{ levelData[i] = 7; } break;
						case "gaya(Clone)":{ levelData[i] = 7; } break;

						case "rough":{ levelData[i] = 8; } break;
						case "rough(Clone)":{ levelData[i] = 8; } break;

						case "bomb":{ levelData[i] = 9; } break;
						case "bomb(Clone)":{ levelData[i] = 9; } break;

						case "explosion":{ levelData[i] = 10; } break;
						case "explosion(Clone)":{ levelData[i] = 10; } break;

						case "scoreBonus":{ levelData[i] = 11; } break;
						case "scoreBonus(Clone)":{ levelData[i] = 11; } break;

						default:{} break;
					}
				}
			}
			else
			{
				levelData[i] = 0; //it's an AIR!
			}
		}
		
		return new SavedLevel(levelData);
	}

	/// <summary>
	/// The bonus uses the same central placement as the player.
	/// </summary>
	public virtual void CreateBonus()
	{
		SetPlayer("bonus");
	}
	
	/// <summary>
	/// Places one object of the given type (player, enemy or bonus) on a random empty square
	/// strictly inside the central area bounded by a quarter and three quarters of each side.
	/// Example: on a 20x12 grid the quarters are 5 and 3, so x runs 6 to 14 and y 4 to 8.
	/// </summary>
	public virtual void SetPlayer(string type)
	{
		int hidePlayroundX = grid.squareCountHorizontal/4;
		int hidePlayroundY = grid.squareCountVertical/4;
		
		// Candidates fill the front of this array; only the first playroundIndexCount entries are
		// meaningful.
		int[] playroundIndexes = new int[grid.squareCountHorizontal*grid.squareCountVertical];
		int playroundIndexCount = 0;
		for(int i = 0; i < grid.squareCountHorizontal*grid.squareCountVertical; i++)
		{
			Vector2 checkSquare = Pathfinder.NumberToSquare(i);
			if(checkSquare.x > hidePlayroundX
			   && checkSquare.x < hidePlayroundX*3
			   && checkSquare.y > hidePlayroundY
			   && checkSquare.y < hidePlayroundY*3
			   && CheckNumber(i) == false)
			{
				playroundIndexes[playroundIndexCount] = i;
				playroundIndexCount++;
			}
		}
		
		// The int overload of Random.Range excludes its upper bound, so with a positive count the
		// pick is an index from 0 to count-1; Floor does not change an int.
		int randomPlayRoundIndex = (int) Mathf.Floor(UnityEngine.Random.Range(0,playroundIndexCount));
		CreateAtNumber(playroundIndexes[randomPlayRoundIndex],type);
	}

    /// <summary>
    /// Places up to ergCount pickups one at a time, each at an exact walking distance from the
    /// nearest earlier source, meaning the player or a placed pickup. The first goes at energyLeft
    /// steps, each later one at 3 steps after a single erg or 6 after a double. Example: the first
    /// erg lands on a square marked 3; it becomes a new 0, distances are recomputed, and if it was
    /// a double the next goes where the map reads 6.
    /// </summary>
    public virtual void CreateErgs()
    {
		int bonusChance1 = 15;
		int bonusChance2 = 15;
		int doubleErgChance = 30;
		
		int distanceRestriction = energyStart;
		int energyUsedMap = energyLeft;
		
		// Rebuilds the map from the grid: the player's -100 marker becomes the 0 source, other
		// occupied squares become -10, and empty squares become -1.
		for(int i = 0; i<distancesMap.Length; i ++)
		{
			if(CheckNumber(i))
			{
				if(distancesMap[i] == -100) distancesMap[i] = 0;
				else distancesMap[i] = -10;
			}
			else distancesMap[i] = -1;
		}
		
		if(GetChance(doubleErgChance) == false)
		{
			distanceRestriction -= 1;
			energyLeft += 1;
		}
		
		if(GetChance(bonusChance2))
		{
			distanceRestriction = energyLeft + 1;
		}
		
		// First distance pass, measured from the player's square alone.
		SetDistances();
		
		for(int i = 0; i < ergCount; i++)
		{
			distanceRestriction = energyUsedMap;
			energyUsedMap = 0;
			int[] available = new int[grid.squareCountHorizontal*grid.squareCountVertical];
			int availableCount = 0;
			
			for(int j = 0; j < distancesMap.Length; j++)
			{
				// Only squares at exactly the required distance qualify, not closer or farther
				// ones.
				if(distancesMap[j] == distanceRestriction)
				{
					available[availableCount] = j;
					availableCount++;
				}
			}
			
			// With no square at that distance no more pickups are placed, as none could be
			// reached.
			if(availableCount == 0) break;
			int randomAvailable = (int) Mathf.Floor(UnityEngine.Random.Range(0,availableCount));
			
			int chosenOne = available[randomAvailable];
			// GetChance(15) makes 85 percent of picks single ergs, which set the next gap to 3,
			// and 15 percent doubles, which set it to 6.
			if(GetChance(bonusChance1) == false)
			{
				CreateAtNumber(chosenOne,"erg");
				energyUsedMap += 3;
			}
			else
			{
				CreateAtNumber(chosenOne,"doubleErg");
				energyUsedMap += 6;
			}
			
			// The new pickup becomes another distance source, so the next pickup is measured from
			// whichever source is nearest.
			distancesMap[chosenOne] = 0;
			
			SetDistances();
		}
    }

    /// <summary>
    /// Fills distancesMap with 4-neighbour step counts from every 0 square, passing only through
    /// squares CheckNumber reports empty; squares it cannot reach stay -1. Layer j is expanded by
    /// scanning all squares for the value j, so a full run costs up to n squared checks for n
    /// squares.
    /// </summary>
    public virtual void SetDistances()
    {
		for(int i = 0; i < distancesMap.Length; i ++)
		{
			// Keeps sources (0) and blocked squares (-10) and clears every old distance, so a
			// recompute never reuses stale values.
			if(distancesMap[i] != 0 && distancesMap[i] != -10) distancesMap[i] = -1;
		}

		// No path is longer than the square count, so that bounds the number of layers.
		int till = distancesMap.Length;

		for(int j = 0; j < till; j ++)
		{
			for(int i = 0; i < till; i ++)
			{
				if(distancesMap[i] == j)
				{
					MarkDistanceSingleSquare(Pathfinder.SquareUp(i),j+1);
					MarkDistanceSingleSquare(Pathfinder.SquareDown(i),j+1);
					MarkDistanceSingleSquare(Pathfinder.SquareLeft(i),j+1);
					MarkDistanceSingleSquare(Pathfinder.SquareRight(i),j+1);
				}
			}
		}
    }

    /// <summary>
    /// Writes dist only to a square that is still -1 and empty; because layers are expanded in
    /// increasing order, the first write is the shortest distance. A -666 neighbour value from
    /// Pathfinder is skipped before it is used as an index.
    /// </summary>
    public virtual void MarkDistanceSingleSquare(int number,int dist)
    {
		if(number != -666 && distancesMap[number] == -1 && CheckNumber(number) == false) distancesMap[number] = dist;
    }

    /// <summary>
    /// Returns true with chance percent probability: Random.Range(0,100) yields an int from 0 to
    /// 99, and the result is true when it is below chance. Example: 15 is true for 15 of the 100
    /// values.
    /// </summary>
    public virtual bool GetChance(int chance)
    {
		return (UnityEngine.Random.Range(0,100) >= chance)?false:true;
    }

    /// <summary>
    /// Drops random wall shapes on squares whose surroundings pass CheckPlace3x3 until the wall
    /// budget is spent.
    /// </summary>
    public virtual void CreateMaze()
    {
		int fieldSquareCount = grid.squareCountHorizontal*grid.squareCountVertical;
		
		// Integer division runs first, so only whole hundreds count: 400 squares at 10 percent
		// gives 4*10 = 40 walls, 150 squares gives 1*10 = 10, and under 100 squares gives none.
		wallsLeftToUse = (int) Mathf.Floor(fieldSquareCount / 100 * wallsPercent);

        // The loop runs while the budget is above zero; a shape can push it below zero, which ends
        // the loop.
        for(int i = wallsLeftToUse; i > 0; i = wallsLeftToUse)
        {
			// Candidates are recomputed each round because the previous shape changed which
			// squares are free.
			int[] emptyPlaces = new int[fieldSquareCount];
			int emptyPlacesCount = 0;
			
			for(int j = 0; j < fieldSquareCount; j++)
			{
				if(CheckPlace3x3(j))
				{
					emptyPlaces[emptyPlacesCount] = j;
					emptyPlacesCount ++;
				}
			}
			
			int currentRandom = emptyPlaces[(int) Mathf.Floor(UnityEngine.Random.Range(0,emptyPlacesCount))];
			
			// The int overload of Random.Range draws one of the values 0 to 17.
			float randomTemplate = Mathf.Floor(UnityEngine.Random.Range(0,18));
			
			if (randomTemplate == 0)
			{
				MakeCross(currentRandom);
				// Each branch subtracts the number of cells its shape asks for, including cells
				// CreateWallAtNumber skips because they are already filled, so fewer walls than
				// the budget can appear.
				wallsLeftToUse -= 5;
			}
			else if (randomTemplate == 1)
			{
				MakeBlock(currentRandom);
				wallsLeftToUse -= 4;
			}
			else if (randomTemplate == 2)
			{
				MakeZ(currentRandom);
				wallsLeftToUse -= 7;
			}
			else if (randomTemplate == 3)
			{
				MakeN(currentRandom);
				wallsLeftToUse -= 7;
			}
			else if (randomTemplate == 4)
			{
				MakeL(currentRandom);
				wallsLeftToUse -= 5;
			}
			else if (randomTemplate == 5)
			{
				MakeLFliped(currentRandom);
				wallsLeftToUse -= 5;
			}
			else if (randomTemplate == 6)
			{
				MakeJ(currentRandom);
				wallsLeftToUse -= 5;
			}
			else if (randomTemplate == 7)
			{
				MakeJFliped(currentRandom);
				wallsLeftToUse -= 5;
			}
			else if (randomTemplate == 8)
			{
				MakeU(currentRandom);
				wallsLeftToUse -= 7;
			}
			else if (randomTemplate == 9)
			{
				MakeUFliped(currentRandom);
				wallsLeftToUse -= 7;
			}
			else if (randomTemplate == 10)
			{
				MakeC(currentRandom);
				wallsLeftToUse -= 7;
			}
			else if (randomTemplate == 11)
			{
				MakeCFliped(currentRandom);
				wallsLeftToUse -= 7;
			}
			else if (randomTemplate == 12)
			{
				MakeT(currentRandom);
				wallsLeftToUse -= 5;
			}
			else if (randomTemplate == 13)
			{
				MakeTFliped(currentRandom);
				wallsLeftToUse -= 5;
			}
			else if (randomTemplate == 14)
			{
				MakeTLeft(currentRandom);
				wallsLeftToUse -= 5;
			}
			else if (randomTemplate == 15)
			{
				MakeTRight(currentRandom);
				wallsLeftToUse -= 5;
			}
			else if (randomTemplate == 16)
			{
				MakeI(currentRandom);
				wallsLeftToUse -= 3;
			}
			else if (randomTemplate == 17)
			{
				MakeLine(currentRandom);
				wallsLeftToUse -= 3;
			}
			else if (randomTemplate == 18)
			{
				MakeCross(currentRandom);
				wallsLeftToUse -= 5;
			}
        }
    }

    /// <summary>
    /// A square counts as occupied when the raycast check at its pixel position reports any hit.
    /// </summary>
    public virtual bool CheckNumber(int number)
    {
		RaycastHit[] hits = PermanentData.CheckPosition(Pathfinder.NumberToPixel(number));
        return hits.Length != 0;
    }

	/// <summary>
	/// True only when 13 squares are all empty: the centre, its four neighbours, the four squares
	/// two steps straight out, and the four squares two steps out on both axes. The squares one
	/// step away diagonally are not checked.
	/// </summary>
	public virtual bool CheckPlace3x3(int number)
    {
		bool outVar = false;
		int current = number;
		if(
			CheckNumber(current) == false &&
			CheckNumber(Pathfinder.SquareUp(current)) == false &&
			CheckNumber(Pathfinder.SquareDown(current)) == false &&
			CheckNumber(Pathfinder.SquareLeft(current)) == false &&
			CheckNumber(Pathfinder.SquareRight(current)) == false &&
			
			CheckNumber(Pathfinder.SquareUp(Pathfinder.SquareUp(current))) == false &&
			CheckNumber(Pathfinder.SquareDown(Pathfinder.SquareDown(current))) == false &&
			CheckNumber(Pathfinder.SquareLeft(Pathfinder.SquareLeft(current))) == false &&
			CheckNumber(Pathfinder.SquareRight(Pathfinder.SquareRight(current))) == false &&
			
			CheckNumber(Pathfinder.SquareUp(Pathfinder.SquareUp(Pathfinder.SquareRight(Pathfinder.SquareRight(current))))) == false &&
			CheckNumber(Pathfinder.SquareDown(Pathfinder.SquareDown(Pathfinder.SquareRight(Pathfinder.SquareRight(current))))) == false &&
			CheckNumber(Pathfinder.SquareUp(Pathfinder.SquareUp(Pathfinder.SquareLeft(Pathfinder.SquareLeft(current))))) == false &&
			CheckNumber(Pathfinder.SquareDown(Pathfinder.SquareDown(Pathfinder.SquareLeft(Pathfinder.SquareLeft(current))))) == false
			)outVar = true;
        return outVar;
    }

    /// <summary>
    /// Walls every square of the first and last rows and the first and last columns. Example with
    /// W=10, H=8: n=80, the first loop walls 0 to 9 and 70 to 79, the second walls 0, 10, ..., 70
    /// and 9, 19, ..., 79. Corners come up twice and CreateWallAtNumber skips a square already
    /// filled.
    /// </summary>
    public virtual void MakeBorders()
    {
		int n = grid.squareCountHorizontal*grid.squareCountVertical;
		
		for(int i = grid.squareCountHorizontal; i > 0; i--)
		{
			CreateWallAtNumber(i-1);
			CreateWallAtNumber(n-i);
		}

		for(int i = grid.squareCountVertical; i > 0; i--)
		{
			// n2 is the first square of row i-1 and n2+W-1 the last, giving the side columns.
			int n2 = (i-1) * grid.squareCountHorizontal;
			
			CreateWallAtNumber(n2);
			CreateWallAtNumber(n2+grid.squareCountHorizontal-1);
		}
    }

    /// <summary>
    /// Plus shape: the centre and its four neighbours, 5 cells.
    /// </summary>
    public virtual void MakeCross(int position)
    {
		CreateWallAtNumber(position);
		CreateWallAtNumber(Pathfinder.SquareUp(position));
		CreateWallAtNumber(Pathfinder.SquareDown(position));
		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareRight(position));
    }

    /// <summary>
    /// Position, the squares above it and to its left, and the square up-left: a 2x2 block of 4
    /// cells.
    /// </summary>
    public virtual void MakeBlock(int position)
    {
		CreateWallAtNumber(position);
		CreateWallAtNumber(Pathfinder.SquareUp(position));
		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
    }

    /// <summary>
    /// The centre column of three plus the four diagonal corners of the 3x3 around position, 7
    /// cells.
    /// </summary>
    public virtual void MakeZ(int position)
    {

		CreateWallAtNumber(position);
		CreateWallAtNumber(Pathfinder.SquareUp(position));
		CreateWallAtNumber(Pathfinder.SquareDown(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// The centre row of three plus the four diagonal corners, 7 cells.
    /// </summary>
    public virtual void MakeN(int position)
    {
		
		CreateWallAtNumber(position);
		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareRight(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// The 3x3 ring around position without the square above it, 7 cells; position stays empty.
    /// </summary>
    public virtual void MakeU(int position)
    {
		
		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareRight(position));
		CreateWallAtNumber(Pathfinder.SquareDown(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// The 3x3 ring without the square below position, 7 cells.
    /// </summary>
    public virtual void MakeUFliped(int position)
    {
		
		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareRight(position));
		CreateWallAtNumber(Pathfinder.SquareUp(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// The 3x3 ring without the square right of position, 7 cells.
    /// </summary>
    public virtual void MakeC(int position)
    {

		CreateWallAtNumber(Pathfinder.SquareUp(position));
		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareDown(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// The 3x3 ring without the square left of position, 7 cells.
    /// </summary>
    public virtual void MakeCFliped(int position)
    {

		CreateWallAtNumber(Pathfinder.SquareDown(position));
		CreateWallAtNumber(Pathfinder.SquareRight(position));
		CreateWallAtNumber(Pathfinder.SquareUp(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// Left column and bottom row of the 3x3, 5 cells; position stays empty.
    /// </summary>
    public virtual void MakeL(int position)
    {

		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareDown(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// Right column and bottom row of the 3x3, 5 cells; position stays empty.
    /// </summary>
    public virtual void MakeJ(int position)
    {

		CreateWallAtNumber(Pathfinder.SquareRight(position));
		CreateWallAtNumber(Pathfinder.SquareDown(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// Left column and top row of the 3x3, 5 cells; position stays empty.
    /// </summary>
    public virtual void MakeLFliped(int position)
    {

		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareUp(position));
		
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// Right column of the 3x3 plus the squares below position and up-left of it, 5 cells; position
    /// stays empty.
    /// </summary>
    public virtual void MakeJFliped(int position)
    {

		CreateWallAtNumber(Pathfinder.SquareRight(position));
		CreateWallAtNumber(Pathfinder.SquareDown(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// Top row plus centre column of the 3x3, 5 cells.
    /// </summary>
    public virtual void MakeT(int position)
    {

		CreateWallAtNumber(position);

		CreateWallAtNumber(Pathfinder.SquareUp(position));
		
		CreateWallAtNumber(Pathfinder.SquareDown(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		
    }

    /// <summary>
    /// Bottom row plus centre column of the 3x3, 5 cells.
    /// </summary>
    public virtual void MakeTFliped(int position)
    {
		
		CreateWallAtNumber(position);
		CreateWallAtNumber(Pathfinder.SquareUp(position));
		CreateWallAtNumber(Pathfinder.SquareDown(position));
		
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		
    }

    /// <summary>
    /// Middle row plus left column of the 3x3, 5 cells.
    /// </summary>
    public virtual void MakeTLeft(int position)
    {
		
		CreateWallAtNumber(position);
		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareRight(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareLeft(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareLeft(position)));
		
    }

    /// <summary>
    /// Middle row plus right column of the 3x3, 5 cells.
    /// </summary>
    public virtual void MakeTRight(int position)
    {
		
		CreateWallAtNumber(position);
		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareRight(position));

		CreateWallAtNumber(Pathfinder.SquareUp(Pathfinder.SquareRight(position)));
		CreateWallAtNumber(Pathfinder.SquareDown(Pathfinder.SquareRight(position)));
		
    }

    /// <summary>
    /// Vertical line of three centred on position.
    /// </summary>
    public virtual void MakeI(int position)
    {
		
		CreateWallAtNumber(position);
		CreateWallAtNumber(Pathfinder.SquareUp(position));
		CreateWallAtNumber(Pathfinder.SquareDown(position));

    }

    /// <summary>
    /// Horizontal line of three centred on position.
    /// </summary>
    public virtual void MakeLine(int position)
    {
		
		CreateWallAtNumber(position);
		CreateWallAtNumber(Pathfinder.SquareLeft(position));
		CreateWallAtNumber(Pathfinder.SquareRight(position));

    }

    /// <summary>
    /// Border and shape builders all go through here, so every wall placement is subject to the
    /// occupancy check.
    /// </summary>
    public virtual void CreateWallAtNumber(int position)
    {
		// A square that already holds a wall gets no second one.
		if(CheckNumber(position) == false)
		CreateAtNumber(position,"wall");
    }

	/// <summary>
	/// Instantiates the controller's prefab for type at the square's pixel position; a type without
	/// a case leaves createdObject null.
	/// </summary>
	public virtual void CreateAtNumber(int position,string type)
	{
		GameObject createdObject = null;
		
		switch(type)
		{
			case "wall":{ createdObject = (GameObject) Instantiate(controller.wallPrefab,Pathfinder.NumberToPixel(position),Quaternion.identity); } break;
			case "erg":{ createdObject = (GameObject) Instantiate(controller.ergPrefab,Pathfinder.NumberToPixel(position),Quaternion.identity); } break;
			case "doubleErg":{ createdObject = (GameObject) Instantiate(controller.ergDoublePrefab,Pathfinder.NumberToPixel(position),Quaternion.identity); } break;
			case "bonus":{ createdObject = (GameObject) Instantiate(controller.bonusPrefab,Pathfinder.NumberToPixel(position),Quaternion.identity); } break;
			
			case "player":
			{
				createdObject = (GameObject) Instantiate(controller.ballPrefab,Pathfinder.NumberToPixel(position),Quaternion.identity);
				// Marks the player's square for CreateErgs, which turns -100 into its first
				// distance source.
				distancesMap[position] = -100;
			} break;
			
			case "enemy":
			{
				// An enemy is made a commander, with the controller's commander sprite and
				// depthLayer set to -29.
				createdObject = (GameObject) Instantiate(controller.enemyPrefab,Pathfinder.NumberToPixel(position),Quaternion.identity);
				((SpriteRenderer)createdObject.GetComponent(typeof(SpriteRenderer))).sprite = controller.enemyCommanderPicture;
				((EnemyBall)createdObject.GetComponent(typeof(EnemyBall))).commander = true;
				((EnemyBall)createdObject.GetComponent(typeof(EnemyBall))).depthLayer = -29;
			} break;
			
			case "acid":{} break;
			case "gaya":{} break;
			case "rough":{} break;
			case "bomb":{} break;
			case "plantedBomb":{} break;
		}
		
		// Every created object is parented under the grid object; the kinds above with no prefab
		// create nothing.
		if(createdObject != null)
		createdObject.transform.parent = fieldObject.transform;
	}

    /// <summary>
    /// Copies distancesMap element by element into allSquares on the ControllerScript of the object
    /// named GameController, so later changes to the map do not alter the copy.
    /// </summary>
    public virtual void ShowWeights()
    {
        GameObject GameController = GameObject.Find("GameController");
		ControllerScript ScriptController = (ControllerScript) GameController.GetComponent(typeof(ControllerScript));
		
		ScriptController.allSquares = new int[distancesMap.Length];
		
		for(int i = 0; i < distancesMap.Length; i ++)
		{
			ScriptController.allSquares[i] = distancesMap[i];
		}
    }
}
