/*
 * Checks level-play rules through the Game helper. Each test opens a level from the select screen,
 * places pieces by cell number (counted from the bottom-left, row by row) and checks field marks,
 * energy, score, sounds, windows and saved files. Tests that need a level beyond the first pass
 * Game.Unlocked. BlockedEnemyTurnsSad replaces a scene layout in the static Scenes.Levels and
 * restores it in finally, so the other tests still see the shipped layout.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Despite its name, this only opens the level select screen. Each test then presses the level
	/// it wants.
	/// </summary>
	const string Level1 = "press Select level";

	[Fact]
	public void PiecesGrowNextToPiecesForTheirCost()
	{
		using (var game = new Game())
		{
			game.Do(Level1, "press 1", "cell 8");
			Assert.Equal('B', game.Cell(8));
			// Starting from 3 energy, a piece on plain ground costs 1.
			Assert.Equal(2, game.Controller.currentEnergy);
			game.Do("cell 1");                    // gaya costs one less
			Assert.Equal(2, game.Controller.currentEnergy);
			// A cell that is not adjacent and a cell that is occupied are both rejected without
			// spending energy.
			game.Do("cell 20", "cell 7");         // not adjacent, occupied
			Assert.Equal('.', game.Cell(20));
			Assert.Equal(2, game.Controller.currentEnergy);
			game.Do("cell 9", "cell 15", "cell 10", "cell 11");  // rough costs one more
			Assert.Equal('B', game.Cell(11));
			Assert.Equal(0, game.Controller.currentEnergy);
		}
	}

	[Fact]
	public void HudShowsEnergyScoreMenuAndHighlights()
	{
		using (var game = new Game())
		{
			string screen = game.Do(Level1, "press 1", "look");
			// Three energy icons stand for the start energy of 3.
			Assert.Equal(3, screen.Split('\n').Count(l => l.Contains("DrawTexture <energy>")));
			Assert.Contains("Label \"Score 0\"", screen);
			Assert.Contains("Button <menu>", screen);
			Assert.DoesNotContain("good_commander", screen);
			// The ball's cell and its free neighbours (6, 8, 13 on acid, 1 on gaya).
			Assert.Equal(5, screen.Split('\n').Count(l => l.Contains("<highlight>")));
		}
	}

	[Fact]
	public void ErgsBonusesAndDoubleErgsAreCollected()
	{
		using (var game = new Game(setup: Game.Unlocked))
		{
			game.Do(Level1, "press 3", "cell 7");
			Assert.Equal(1000, game.Controller.score);
			Assert.Equal(1, game.Controller.potentialAward);
			// Gives the prefab's score message a time of 3, so it is still on screen after the
			// wait of 2 below.
			game.Controller.scoreMessagePrefab.GetComponent<ScoreMessageScript>().time = 3;
			game.Do("cell 8");
			// Energy is expected as 2 + 6 - 1 = 7, and the score as 1000 + 10.
			Assert.Equal(2 + 6 - 1, game.Controller.currentEnergy);
			Assert.Equal(1010, game.Controller.score);
			Assert.Contains("Label \"10\"", game.Do("wait 2", "look"));   // the message lasts its set time
		}
	}

	[Fact]
	public void BombIsPickedUpAndBlastsAWall()
	{
		using (var game = new Game(setup: Game.Unlocked))
		{
			game.Do(Level1, "press 3", "cell 14");
			Assert.True(game.Controller.gotBomb);
			// The wait of 2 lets the planted bomb go off on the wall cell.
			string blast = game.Do("cell 15", "wait 2");
			Assert.False(game.Controller.gotBomb);
			Assert.Contains("sound: wall_destroy", blast);
			Assert.Equal('.', game.Cell(15));
			Assert.Equal(1, Achievements.wholeWallsExploded);
		}
	}

	[Fact]
	public void APieceOnAcidDiesAfterItsTurns()
	{
		using (var game = new Game())
		{
			// The piece on acid at cell 13 survives the two moves to cells 1 and 0.
			game.Do(Level1, "press 1", "cell 13", "cell 1", "cell 0");
			Assert.Equal('B', game.Cell(13));
			// The third move after it kills it, and the cell is then drawn as acid.
			Assert.Contains("sound: acid_kill", game.Do("cell 6"));
			Assert.Equal('a', game.Cell(13));
		}
		using (var game = new Game())
		{
			// A bomb planted on acid leaves the next piece, on plain ground, unharmed.
			game.Do(Level1, "press 1");
			game.Controller.cheat = true;
			// Add bomb through the cheat panel, then plant it on acid at cell 13 and wait for it
			// to go off.
			game.Do("wait 0.1", "press cheat", "press Add bomb", "press Close", "cell 13", "wait 2");
			Assert.DoesNotContain("sound: place_on_acid", game.Do("cell 8"));
		}
	}

	[Fact]
	public void EnemyAnswersEachMoveTowardTheNearestErg()
	{
		using (var game = new Game(setup: Game.Unlocked))
		{
			game.Do(Level1, "press 2");
			Assert.Contains("good_commander", game.Do("look"));
			game.Do("cell 25");
			// The enemy's reply to the player's move shows up at cell 21.
			Assert.Equal('E', game.Cell(21));
			Assert.Equal(1, game.Controller.ergsCollectedOnLevelEnemy);
			// Written as 10 - 10, the score is expected to come back to 0.
			Assert.Equal(10 - 10, game.Controller.score);
		}
	}

	[Fact]
	public void BlockedEnemyTurnsSad()
	{
		string[] walled = Scenes.Levels["scene_2_2"];
		// The same walled-in enemy on a field with no border, where cell 0 is free.
		foreach (string[] rows in new[] { walled, new[] { "........", ".....###", ".B..e#E#", ".....###", "........" } })
		{
			Scenes.Levels["scene_2_2"] = rows;
			try
			{
				using (var game = new Game(setup: Game.Unlocked))
				{
					game.Controller.premium = true;
					game.Do(Level1, "press Forest", "press 2");
					Assert.Contains("sound: enemy_blocked", game.Do("cell 18"));
					Assert.True(game.Controller.enemyBlocked);
					Assert.Equal(1, Achievements.wholeEnemyesBlocked);
					Assert.True(GameObject.FindWithTag("enemy").GetComponent<EnemyBall>().sad);
					// rows[4] is the bottom row, so this checks that cell 0 is drawn as the layout
					// gives it, wall or free.
					Assert.Equal(rows[4][0], game.Cell(0));
				}
			}
			finally { Scenes.Levels["scene_2_2"] = walled; }
		}
	}

	[Fact]
	public void WinningPaysBonusesAndSavesTheWorld()
	{
		using (var game = new Game())
		{
			game.Do(Level1, "press 1", "cell 8", "cell 9", "cell 15", "cell 10", "cell 21", "cell 22");
			Assert.Contains("Window \"Saved energy bonus\"", game.Do("look"));
			game.Do("wait 4");
			// 20 + 1000 + 75 = 1095, the same score saved in world.svg below.
			Assert.Equal(20 + 1000 + 3 * 25, game.Controller.score);
			Assert.Contains("Window \"Achievement unlocked\"", game.Do("look"));
			game.CloseAchievements();
			Assert.Contains("Window \"Level completed\"", game.Do("look"));
			game.Do("press next");
			Assert.Equal("scene_1_2", Application.loadedLevelName);
			LevelsData world = LevelsData.Load(game.UserFile("world.svg"));
			Assert.Equal(1095, world.levelBlocks[0].levels[0].score);
			Assert.Equal(1, world.levelBlocks[0].levels[0].stars);
			Assert.False(world.levelBlocks[0].levels[1].locked);
			// The solution is stored as the cells in the order they were played.
			Assert.Equal(new[] { 8, 9, 15, 10, 21, 22 }, world.levelBlocks[0].levels[0].solution);
		}
	}

	[Fact]
	public void BeatingTheEnemyPaysPerErg()
	{
		using (var game = new Game(setup: Game.Unlocked))
		{
			game.Do(Level1, "press 2", "cell 25", "cell 26", "wait 6");
			// 20 - 10 + 175 + 100 = 285.
			Assert.Equal(20 - 10 + 7 * 25 + 100, game.Controller.score);
		}
	}

	[Fact]
	public void FailingOffersRestartAndFromTheThirdTimeTheSolution()
	{
		using (var game = new Game())
		{
			game.Do(Level1, "press 1", "cell 8", "cell 9", "cell 10");
			string failed = game.Do("look");
			Assert.Contains("Window \"Level failed\"", failed);
			Assert.Contains("Button <restart>", failed);
			Assert.DoesNotContain("<solution>", failed);
			// The third failure on the same level adds the solution offer.
			game.Do("press restart", "cell 8", "cell 9", "cell 10", "press restart", "cell 8", "cell 9", "cell 10");
			Assert.Contains("Stuck? Watch the solution", game.Do("look"));
			game.Do("press solution");
			Assert.Contains("Window \"Limited edition\"", game.Do("look"));
		}
	}

	[Fact]
	public void WithPremiumTheStoredSolutionReplaysToAWin()
	{
		using (var game = new Game())
		{
			game.Do(Level1, "press 1", "cell 8", "cell 9", "cell 15", "cell 10", "cell 21", "cell 22", "wait 4");
			game.CloseAchievements();
			game.Do("press home", Level1, "press 1");
			game.Controller.premium = true;
			// The wait of 5 lets the stored moves replay to the end.
			game.Do("press menu", "press solution", "wait 5");
			Assert.Equal(new[] { 8, 9, 15, 10, 21, 22 }.Select(n => 'B'), new[] { 8, 9, 15, 10, 21, 22 }.Select(game.Cell));
			Assert.Contains("Window \"Saved energy bonus\"", game.Do("look"));
		}
	}

	[Fact]
	public void InLevelMenuButtonsDoWhatTheySay()
	{
		using (var game = new Game())
		{
			game.Do(Level1, "press 1", "cell 8", "press menu", "press cancel");
			Assert.DoesNotContain("Window", game.Do("look"));
			game.Do("press menu", "press restart");
			Assert.Equal('.', game.Cell(8));
			game.Do("press menu", "press achievements");
			Assert.Contains("Window \"Achievements\"", game.Do("look"));
			game.Do("press cancel", "press menu", "press options");
			Assert.Contains("Window \"Options\"", game.Do("look"));
			game.Do("press cancel", "press menu", "press solution");
			Assert.Contains("Window \"Limited edition\"", game.Do("look"));
			game.Do("press cancel", "press menu", "press home");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ResolutionChangeKeepsEveryPieceInItsCell()
	{
		using (var game = new Game())
		{
			game.Do(Level1, "press 1");
			string[] before = game.Field();
			game.Do("press menu", "press Options", "press 800 x 600", "press cancel");
			// Changing the resolution mid-level leaves the printed field unchanged, and cell 8
			// still maps to the same cell.
			Assert.Equal(before, game.Field());
			game.Do("cell 8");
			Assert.Equal('B', game.Cell(8));
		}
	}
}
