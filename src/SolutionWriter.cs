/*
 * Records the grid square number of each action position in order; Init clears the list, and
 * EndSolution returns a copy of it without clearing.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SolutionWriter{
	public static Grid grid;
	public static List<int> solution = new List<int>();
	
	public static bool Init(){
		grid = (Grid)GameObject.Find("GameField").GetComponent(typeof(Grid));
		solution.Clear();
	
		return true;
	}
	
	public static void AddAction(Vector3 cursorPosition){
		// The grid is looked up on first use when Init has not run.
		if(grid == null)
			grid = (Grid)GameObject.Find("GameField").GetComponent(typeof(Grid));
		solution.Add(grid.PixelsToNumber(new Vector2(cursorPosition.x, cursorPosition.y)));
	}
	
	public static int[] EndSolution(){
		int[] ret = new int[solution.Count];
		for (int i = 0; i < solution.Count; i++) {
			ret[i] = solution[i];
		}
		return ret;
	}
}
