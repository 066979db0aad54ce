using System.IO;
using UnityEngine;
using Xunit;

public class LevelsDataTests
{
	[Fact]
	public void LevelRulesOnTheShippedWorld()
	{
		using (var game = new Game())
		{
			LevelsData world = LevelsData.Load(Path.Combine(game.dir, "Data", "world.svg"));
			Assert.Equal(new Vector2(0, 2), world.FindLevelAdress("scene_1_3"));
			Assert.Equal(new Vector2(-1, -1), world.FindLevelAdress("RandomLevel"));

			// A win keeps the best stars and opens the next level; the controller saves 0 stars
			// right after the update.
			game.Do("press Select level", "press 1", "wait 1");
			world.UpdateStarsOnCurrentLevel(2);
			world.SetLevelStars(0);
			world.UpdateStarsOnCurrentLevel(1);
			world.UnlockNextLevel();
			Assert.Equal(2, world.levelBlocks[0].levels[0].stars);
			Assert.False(world.levelBlocks[0].levels[1].locked);

			// The end of the free block without premium loads nothing.
			Assert.Equal("ShowLimitedSplash", world.LoadNextLevel("scene_1_3"));
			world.premium = true;
			world.levelBlocks[0].levels[0].stars = 1;
			Assert.Equal(1, world.GetCollectedStarsInBlock(0));
			Assert.Equal("NotEnoughStars", world.LoadNextLevel("scene_1_3"));
			Assert.Equal("scene_1_2", world.LoadNextLevel("scene_1_1"));
		}
	}
}
