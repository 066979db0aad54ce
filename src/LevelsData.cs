using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

/// <summary>
/// The world's progress: blocks of levels with their locks, stars, scores and solutions. The
/// current level is the loaded scene.
/// </summary>
[System.Serializable]
[XmlRoot("LevelsData")]
public class LevelsData{

	[XmlArray("LevelBlocks")]
	[XmlArrayItem("block")]
	public List<LevelsBlock> levelBlocks;

	[XmlIgnore]
	public bool premium;
	[XmlIgnore]
	public bool loaded;

	public string path = "world.svg";

	public LevelsData(){
		levelBlocks=new List<LevelsBlock>();
	}

	/// <summary>
	/// Block index in x and level index in y; (-1, -1) when the name is not listed.
	/// </summary>
	public virtual Vector2 FindLevelAdress(string levelName){
		for(int b=0;b<levelBlocks.Count;b++){
			int l=levelBlocks[b].levels.FindIndex(delegate(Level level){return level.levelName==levelName;});
			if(l!=-1)
				return new Vector2(b,l);
		}
		return new Vector2(-1,-1);
	}

	private Level GetCurrentLevel(){
		Vector2 adress=FindLevelAdress(Application.loadedLevelName);
		if(adress.x<0)
			return null;
		return levelBlocks[(int)adress.x].levels[(int)adress.y];
	}

	public virtual int[] GetLevelSolution(){
		Level level=GetCurrentLevel();
		if(level==null || level.solution==null)
			return new int[0];
		return level.solution;
	}

	public virtual void AddSolution(int[] solution){
		SetLevelSolution(solution);
	}

	public virtual void SetLevelSolution(int[] solution){
		Level level=GetCurrentLevel();
		if(level!=null)
			level.solution=solution;
	}

	public virtual void ResetLevelSolution(){
		SetLevelSolution(new int[0]);
	}

	/// <summary>
	/// Stars and score only ever rise: the best result is kept.
	/// </summary>
	public virtual void UpdateStarsOnCurrentLevel(int award){
		SetLevelStars(award);
	}

	public virtual void SetLevelStars(int stars){
		Level level=GetCurrentLevel();
		if(level!=null && stars>level.stars)
			level.stars=stars;
	}

	public virtual void SetLevelScore(int score){
		Level level=GetCurrentLevel();
		if(level!=null && score>level.score)
			level.score=score;
	}

	public virtual int GetCollectedStarsInBlock(int block){
		int stars=0;
		foreach(Level level in levelBlocks[block].levels)
			stars+=level.stars;
		return stars;
	}

	/// <summary>
	/// Opens the next level of the block; after the block's last level, opens the next block and
	/// its first level once the block has collected its starsNeed.
	/// </summary>
	public virtual void UnlockNextLevel(){
		Vector2 adress=FindLevelAdress(Application.loadedLevelName);
		if(adress.x<0)
			return;
		int b=(int)adress.x;
		int l=(int)adress.y;
		if(l+1<levelBlocks[b].levels.Count){
			levelBlocks[b].levels[l+1].locked=false;
		}else if(b+1<levelBlocks.Count && GetCollectedStarsInBlock(b)>=levelBlocks[b].starsNeed){
			levelBlocks[b+1].locked=false;
			levelBlocks[b+1].levels[0].locked=false;
		}
	}

	/// <summary>
	/// Loads the level after currentName and answers what happened: "ShowLimitedSplash" when it lies
	/// outside the free first block without premium, "NotEnoughStars" when its block is locked,
	/// "GameCompleted" after the last level, else the loaded level's name.
	/// </summary>
	public virtual string LoadNextLevel(string currentName){
		Vector2 adress=FindLevelAdress(currentName);
		if(adress.x<0)
			return string.Empty;
		int b=(int)adress.x;
		int l=(int)adress.y+1;
		if(l>=levelBlocks[b].levels.Count){
			b++;
			l=0;
		}
		if(b>=levelBlocks.Count){
			Application.LoadLevel("GameCompleted");
			return "GameCompleted";
		}
		if(b>0 && !premium)
			return "ShowLimitedSplash";
		if(levelBlocks[b].locked)
			return "NotEnoughStars";
		Application.LoadLevel(levelBlocks[b].levels[l].levelName);
		return levelBlocks[b].levels[l].levelName;
	}

	public virtual void ResetLevelsProgress(){
		for(int b=0;b<levelBlocks.Count;b++){
			levelBlocks[b].locked=(b!=0);
			for(int l=0;l<levelBlocks[b].levels.Count;l++){
				levelBlocks[b].levels[l].locked=(b!=0 || l!=0);
				levelBlocks[b].levels[l].stars=0;
				levelBlocks[b].levels[l].score=0;
			}
		}
	}

	public virtual void Save(string path){
		XmlSerializer serializer=new XmlSerializer(typeof(LevelsData));
		using Stream stream = new FileStream(path, FileMode.Create);
		serializer.Serialize(stream, this);
		stream.Close();
	}

	public static LevelsData Load(string path){
		XmlSerializer serializer=new XmlSerializer(typeof(LevelsData));
		using Stream stream = new FileStream(path, FileMode.Open);
		LevelsData container=serializer.Deserialize(stream) as LevelsData;
		stream.Close();
		return container;
	}
}
