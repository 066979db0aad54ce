/*
 * Finds enemy paths on a square grid with a breadth-first wave. LoadObstracles raycasts each
 * square and marks walls and balls as -1 in the shared allSquares buffer. FindPath spreads rising
 * weights from the start square until the target square gets one, and FillPathArray walks those
 * weights back into foundedPath. FindTarget and FindNearestWithObstracles run FindPath for each
 * enemy and erg to choose the pair with the shortest path. Squares are numbered row by row, number
 * 0 being square (1, 1); RefreshFieldData must load the grid before any conversion, and each
 * FindPath overwrites allSquares and foundedPath.
 */
using UnityEngine;

public static class Pathfinder{
	public static GameObject controllerObject;
	[System.NonSerialized] [HideInInspector]
	public static ControllerScript controller;
	
	public static GameObject testFinish;
	public static GameObject testStart;
	public static Vector2 fromSquare;
	public static Vector2 toSquare;
	public static int squaresCountHorizontal;
	public static int squaresCountVertical;
	public static int squareSize;
	public static int topOffset, leftOffset, rightOffset, bottomOffset;
	/// <summary>
	/// Per square: -1 for a wall or ball, 0 for free, -900 for the unreached target, and wave
	/// weights counting up from 1 at the start square.
	/// </summary>
	public static int[] allSquares;
	/// <summary>
	/// Last built path: index 0 is the target square, then the squares from the one next to the
	/// start toward the target. The start is left out, so the length equals the moves needed, or 1
	/// when start and target share a square.
	/// </summary>
	public static int[] foundedPath;
	
//------------------------------------------------------
	
	public static void Start(){
		RefreshFieldData();
		
		allSquares = new int[squaresCountHorizontal * squaresCountVertical];
		testStart = GameObject.FindWithTag("Player");
		testFinish = GameObject.FindWithTag("erg");
	}
	
	public static Vector2 GetNextBallPosition(){
		RefreshFieldData();
		LoadObstracles();
		
		ObjectsPair pair = FindTarget("enemy", "erg");
		// When no enemy reaches an erg, an enemy's own square comes back: it is taken, so the
		// enemy is blocked.
		if(pair.firstObject == null)
			return GameObject.FindWithTag("enemy").transform.position;
		FindPath(new Vector2(pair.firstObject.transform.position.x, pair.firstObject.transform.position.y), 
				new Vector2(pair.secondObject.transform.position.x, pair.secondObject.transform.position.y));
		
		// foundedPath[1] is the square next to the enemy. A one-element path means the erg is one
		// move away or on the same square, so index 0 is the step.
		int step = 0;
		if(foundedPath.Length > 1)
			step = 1;
		else
			step = 0;
		
		return NumberToPixel(foundedPath[step]);
	}
	
	public static void PaintTargets(){
		RefreshFieldData();
		LoadObstracles();
		
		ObjectsPair pair = FindTarget("enemy", "erg");
		
		SpriteRenderer ren = (SpriteRenderer)pair.firstObject.GetComponent(typeof(SpriteRenderer));
		ren.color = Color.red;
		SpriteRenderer ren2 = (SpriteRenderer)pair.secondObject.GetComponent(typeof(SpriteRenderer));
		ren2.color = Color.red;
	}
	
	/// <summary>
	/// Places controller.dummyPrefab at the centre of each path square, the target's included and
	/// the enemy's not.
	/// </summary>
	public static void FindAndFillPath(){
		RefreshFieldData();
		LoadObstracles();
		
		ObjectsPair pair = FindTarget("enemy", "erg");
		FindPath(new Vector2(pair.firstObject.transform.position.x, pair.firstObject.transform.position.y), 
				new Vector2(pair.secondObject.transform.position.x, pair.secondObject.transform.position.y));
		
		for(int i = 0; i < foundedPath.Length; i++){
			GameObject.Instantiate(controller.dummyPrefab, NumberToPixel(foundedPath[i]), Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Each square gets -1 or 0 from a raycast at its centre, which also drops any earlier weights.
	/// </summary>
	public static void LoadObstracles(){
		for(int i = 0; i < allSquares.Length; i++){
			allSquares[i] = CheckSquare(NumberToSquare(i));
			}
	}
	
	/// <summary>
	/// Pairs each seeker with its nearest target and keeps the pair with the shortest path, the
	/// earlier seeker winning a tie; both objects are null when no seeker reaches a target. 10000
	/// exceeds any path length, since FindPath gives up after 100 fronts.
	/// </summary>
	public static ObjectsPair FindTarget(string seekerType, string targetType){
		GameObject[] seekers = GameObject.FindGameObjectsWithTag(seekerType);
		GameObject first = null;
		GameObject second = null;
		int minLength = 10000;
		
		for(int j = 0; j < seekers.Length; j++){
			GameObject target = FindNearestWithObstracles(targetType, 
					new Vector2(seekers[j].transform.position.x, seekers[j].transform.position.y));
			
			if(target != null){
				Vector2 from = new Vector2(seekers[j].transform.position.x, seekers[j].transform.position.y);
				Vector2 to = new Vector2(target.transform.position.x, target.transform.position.y);
				// Run again because FindNearestWithObstracles leaves the last target's path in
				// foundedPath, not the chosen one's.
				FindPath(from, to);
				int foundPathLength = foundedPath.Length;
				if(foundPathLength < minLength){
					minLength = foundPathLength;
					first = seekers[j];
					second = target;
				}
			}
		}
		
		return new ObjectsPair(first, second);
	}
	
	/// <summary>
	/// Returns the object tagged type that a raycast finds at foundedPath[0], the goal square of
	/// the shortest path, with the last such hit winning; returns null when none is hit.
	/// </summary>
	public static GameObject FindNearestWithObstracles(string type, Vector2 position){
		int minLength = 10000;
		GameObject ret = null;
		
		GameObject[] targets = GameObject.FindGameObjectsWithTag(type);
		for(int i = 0; i < targets.Length; i++){					//foreach target...
			Vector2 to = new Vector2(targets[i].transform.position.x, targets[i].transform.position.y);
			foundedPath = FindPath(position, to);
			if(foundedPath != null){
				int foundPathLength = foundedPath.Length;
				if(foundPathLength < minLength){
					minLength = foundPathLength;
					Vector2 pos = NumberToPixel(foundedPath[0]);
					RaycastHit[] hits = PermanentData.CheckPosition(pos);
					if(hits.Length > 0){
						for(int j = 0; j < hits.Length; j++){
							string s = hits[j].transform.gameObject.tag;
							if(s == type)
								ret = hits[j].transform.gameObject;
						}
					}
				}
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Keeps -1 marks, so LoadObstracles must run first. The wave fills only squares holding 0, so
	/// the -900 target is reached only through the target check in SetNextWeights. When start and
	/// target share a square, weight 1 overwrites -900 and the loop stops after one pass.
	/// </summary>
	public static int[] FindPath(Vector2 from, Vector2 to){
		for(int i = 0; i < allSquares.Length; i++){
			if(allSquares[i] != -1)
				allSquares[i] = 0;
		}
		
		fromSquare = PixelsToSquare(from);
		toSquare = PixelsToSquare(to);
		int tWeight = 1;
		
		int toNum = SquareToNumber(toSquare);
		int fromNum = SquareToNumber(fromSquare);
		
		allSquares[toNum] = -900;
		allSquares[fromNum] = tWeight;
		
		
		// Expands one wave front per pass, at most 100 fronts. Once the target has a weight, i =
		// 200 ends the loop, and tWeight is one less than the target's weight. A target still
		// unreached after that gives null.
		for(int i = 0; i < 100; i++){
			if(SetNextWeights(tWeight, toNum) == false){
				return null;
			}else{
				if (allSquares[toNum] == -900){
					tWeight++;
				}else{
					i = 200;
				}
			}
		}
		if (allSquares[toNum] == -900)
			return null;
		
		// Example: start 1, free squares A = 2 and B = 3, target 4 with tWeight 3, giving the path
		// [target, A, B].
		FillPathArray(tWeight, SquareToNumber(toSquare), SquareToNumber(fromSquare));
		
		return foundedPath;
	}
	
	/// <summary>
	/// Walks from startNumber, the target, through neighbours one weight lower, writing from the
	/// last index down to 1; pathLength must be the target's weight minus one. Neighbours are tried
	/// up, left, right, then down, and later matches overwrite earlier ones, so down wins when
	/// several fit.
	/// </summary>
	public static void FillPathArray(int pathLength, int startNumber, int endNumber){
		foundedPath = new int[pathLength];
		
		int currentNum = startNumber;
		int nextNum = 0;
		foundedPath[pathLength-1] = endNumber;
		foundedPath[0] = startNumber;
		for(int i = (pathLength - 1); i > 0; i--){
			
			if(currentNum <= allSquares.Length - 1)
			if(SquareUp(currentNum) <= allSquares.Length - 1)
			if(SquareUp(currentNum) != -666 && allSquares[SquareUp(currentNum)] == allSquares[currentNum] - 1)
				nextNum = SquareUp(currentNum);
			
			if(currentNum <= allSquares.Length - 1)
			if(SquareLeft(currentNum) <= allSquares.Length - 1)
			if(SquareLeft(currentNum) != -666 && allSquares[SquareLeft(currentNum)] == allSquares[currentNum] - 1)
				nextNum = SquareLeft(currentNum);
			
			if(currentNum <= allSquares.Length - 1)
			if(SquareRight(currentNum) <= allSquares.Length - 1)
			if(SquareRight(currentNum) != -666 && allSquares[SquareRight(currentNum)] == allSquares[currentNum] - 1)
				nextNum = SquareRight(currentNum);
			
			if(currentNum <= allSquares.Length - 1)
			if(SquareDown(currentNum) <= allSquares.Length - 1)
			if(SquareDown(currentNum) != -666 && allSquares[SquareDown(currentNum)] == allSquares[currentNum] - 1)
				nextNum = SquareDown(currentNum);
			
			foundedPath[i] = nextNum;
			
			currentNum = nextNum;
		}
	}
	
	/// <summary>
	/// One scan gives currentWeight + 1 to each free neighbour of every square holding
	/// currentWeight. Squares weighted during the scan wait for the next call, which keeps one
	/// front per pass. On reaching targetNumber, i = allSquares.Length stops the scan early. -666
	/// means there is no neighbour on that side.
	/// </summary>
	public static bool SetNextWeights(int currentWeight, int targetNumber){
		for(int i = 0; i < allSquares.Length; i++){
			if(allSquares[i] == currentWeight){
				
				// up
				int up = SquareUp(i);
				if(up == targetNumber){
					allSquares[up] = currentWeight + 1;
					i = allSquares.Length;
				}else{
					if(up != -666 && allSquares[up] == 0)
						allSquares[up] = currentWeight + 1;
						
					// down
					int down = SquareDown(i);
					if(down == targetNumber){
						allSquares[down] = currentWeight + 1;
						i = allSquares.Length;
					}else{
						if(down != -666 && allSquares[down] == 0)
							allSquares[down] = currentWeight + 1;
						
						// left
						int left = SquareLeft(i);
						if(left == targetNumber){
							allSquares[left] = currentWeight + 1;
							i = allSquares.Length;
						}else{
							if(left != -666 && allSquares[left] == 0)
								allSquares[left] = currentWeight + 1;
								
							// right
							int right = SquareRight(i);
							if(right == targetNumber){
								allSquares[right] = currentWeight + 1;
								i = allSquares.Length;
							}else
								if(right != -666 && allSquares[right] == 0)
									allSquares[right] = currentWeight + 1;
						}
					}
				}
			}
		}
		
		return true;
	}
	
	public static GameObject CheckPosition(Vector2 position){
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();
		
		if (!Physics.Raycast(ray, out hit)) {
			return null;
		} else {
			return hit.transform.gameObject;
		}
	}
	
	/// <summary>
	/// Returns -1 when any collider at the square's centre is tagged wall or ball; other tags never
	/// undo it.
	/// </summary>
	public static int CheckSquare(Vector2 adress){
		int ret = 0;
		RaycastHit[] hits = PermanentData.CheckPosition(SquareToPixel(adress));
		if(hits.Length > 0){
			for(int i = 0; i < hits.Length; i++){
				string s = hits[i].transform.gameObject.tag;
				switch(s) {
					case "wall":
						ret = -1;
						break;
					case "ball":
						ret = -1;
						break;
					default:
						break;
				}
			}
		}
		return ret;
	}
	
	/// <summary>
	/// With 5 squares per row, number 7 gives x = 7 % 5 + 1 = 3 and y = 7 / 5 + 1 = 2.
	/// </summary>
	public static Vector2 NumberToSquare(int num){
		Vector2 ret = new Vector2();
		ret.x = (num % squaresCountHorizontal) + 1;
		ret.y = Mathf.FloorToInt(num / squaresCountHorizontal) + 1;
		return ret;
	}
	
	public static Vector2 NumberToPixel(int num){
		return SquareToPixel(NumberToSquare(num));
	}
	
	/// <summary>
	/// Square centre is square * size + offset - size / 2; with squareSize 40 and leftOffset 10, x
	/// = 3 gives 110.
	/// </summary>
	public static Vector2 SquareToPixel(Vector2 square){
		Vector2 ret = new Vector2();
		int halfSize = squareSize / 2;
		
		// X
		ret.x = square.x * squareSize;
		ret.x = ret.x + leftOffset;
		ret.x = ret.x - halfSize;
		
		// Y
		ret.y = square.y * squareSize;
		ret.y = ret.y + bottomOffset;
		ret.y = ret.y - halfSize;
		
		return ret;
	}
	
	public static int PixelsToNumber(Vector2 currentPositionPixels){
		return SquareToNumber(PixelsToSquare(currentPositionPixels));
	}
	
	/// <summary>
	/// Floors, then adds 1: with the values above, 110 gives floor(100 / 40) + 1 = 3. Pixels left
	/// of or below the offsets give 0 or less.
	/// </summary>
	public static Vector2 PixelsToSquare(Vector2 currentPositionPixels){
		Vector2 ret = new Vector2();
		
		// X
		ret.x = currentPositionPixels.x - leftOffset;
		ret.x = Mathf.FloorToInt(ret.x / squareSize) + 1;
		
		// Y
		ret.y = currentPositionPixels.y - bottomOffset;
		ret.y = Mathf.FloorToInt(ret.y / squareSize) + 1;
		
		return ret;
	}
	
	public static Vector2 PixelsToSquareWorld(Vector2 currentPositionPixels){
		Vector2 ret = new Vector2();
		
		// X
		ret.x = currentPositionPixels.x - leftOffset;
		ret.x = Mathf.FloorToInt(ret.x / squareSize) + 1;
		
		// Y
		ret.y = currentPositionPixels.y - bottomOffset;
		ret.y = Mathf.FloorToInt(ret.y / squareSize) + 1;
		
		return ret;
	}
	
	public static Vector2 PixelsToSquareScreen(Vector2 currentPositionPixels){
		Vector2 ret = new Vector2();
		
		// X
		ret.x = currentPositionPixels.x - leftOffset;
		ret.x = Mathf.FloorToInt(ret.x / squareSize) + 1;
		
		// Y
		ret.y = currentPositionPixels.y - bottomOffset;
		ret.y = Mathf.FloorToInt(ret.y / squareSize) + 1;
		
		return ret;
	}
	
	/// <summary>
	/// Computes (y - 1) * H + (x - 1), so (3, 2) with 5 squares per row gives 7.
	/// </summary>
	public static int SquareToNumber(Vector2 positionSquares){
		int ret = (int)(positionSquares.y * squaresCountHorizontal);
		ret = ret - squaresCountHorizontal;
		ret = (int)(ret + positionSquares.x);
		return ret - 1;
	}
	
	/// <summary>
	/// Returns the number one row up, or -666 on the top row.
	/// </summary>
	public static int SquareUp(int squareNumber){
		int topRow = squaresCountVertical - 1;
		
		if(squareNumber < squaresCountHorizontal * topRow){
			return squareNumber + squaresCountHorizontal;
		}else
			return -666;
	}
	
	public static int SquareLeft(int squareNumber){
		if(squareNumber % squaresCountHorizontal != 0){
			return squareNumber - 1;
		}else
			return -666;
	}
	
	/// <summary>
	/// With 5 squares per row, square 4 has no right neighbour because 5 % 5 is 0.
	/// </summary>
	public static int SquareRight(int squareNumber){
		int right = squareNumber + 1;
		if(right % squaresCountHorizontal != 0){
			return right;
		}else
			return -666;
	}
	
	public static int SquareDown(int squareNumber){
		if(squareNumber >= squaresCountHorizontal){
			return squareNumber - squaresCountHorizontal;
		}else
			return -666;
	}
	
	/// <summary>
	/// Loads the counts, size and offsets that every conversion reads, and the controller.
	/// </summary>
	public static void RefreshFieldData(){
		Grid grid = (Grid)GameObject.Find("GameField").GetComponent(typeof(Grid));
		
		squaresCountHorizontal = grid.squareCountHorizontal;
		squaresCountVertical = grid.squareCountVertical;
		squareSize = grid.squareSize;
		topOffset = grid.topOffset;
		leftOffset = grid.leftOffset;
		rightOffset = grid.rightOffset;
		bottomOffset = grid.bottomOffset;
		
		controllerObject = GameObject.Find ("GameController");
		controller = (ControllerScript)controllerObject.GetComponent(typeof(ControllerScript));
		
	}
	
	/// <summary>
	/// Copies into a new array, so later FindPath calls leave the controller's snapshot unchanged.
	/// </summary>
	public static void ShowWeights(){
		GameObject obj = GameObject.Find("GameController");
		ControllerScript controll = (ControllerScript)obj.GetComponent(typeof(ControllerScript));
		
		controll.allSquares = new int[allSquares.Length];
		
		for(int i = 0; i < allSquares.Length; i++){
			controll.allSquares[i] = allSquares[i];
		}
		
	}
	
}
