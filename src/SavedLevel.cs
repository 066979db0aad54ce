/*
 * Serializable holder for one level's field data as an int array.
 */
using UnityEngine;

[System.Serializable]
public class SavedLevel {
	public int[] fieldData;
	
	public SavedLevel(int[] fData){
		fieldData = new int[fData.Length];
		fieldData = fData; 
	}
}
