/*
 * Drives whole-game scenarios through the Game helper: each test starts a fresh game in its own
 * temporary folder, sends player commands such as press, cell, click, wait and look, and then
 * checks the printed screen, controller fields, Unity's Screen state and the files written under
 * game.dir. Win1 is a command script that several tests reuse to clear level 1. Fits reads an
 * element's rectangle out of look output. Game turns off parallel test runs and resets static
 * state on each launch, so the tests run one at a time and do not affect each other.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FeatureTests
{
	/// <summary>
	/// Cell numbers count from the bottom-left cell, row by row, as Game.Cell reads them. The
	/// closing wait lets the end-of-level windows play out before the next command.
	/// </summary>
	const string Win1 = "press Select level|press 1|cell 8|cell 9|cell 15|cell 10|cell 21|cell 22|wait 6";

	/// <summary>
	/// Splitting on '|' lets a whole script be written as one constant. The result is everything
	/// the commands printed.
	/// </summary>
	static string Do(Game game, string commands) { return game.Do(commands.Split('|')); }

	/// <summary>True when the first element drawn with this text lies inside a screen of the given size.</summary>
	static bool Fits(string screen, string element, int width, int height)
	{
		// Look prints a "[x y w h]" rectangle for each element. The text between the first
		// brackets of the first matching line becomes the numbers, so "... [10 20 300 200]" gives
		// {10, 20, 300, 200}. First throws if no line mentions the element.
		int[] r = screen.Split('\n').First(l => l.Contains(element)).Split('[', ']')[1].Split(' ').Select(int.Parse).ToArray();
		// With the rectangle above in a 600 wide window, the right edge is 10 + 300 = 310, which
		// is within 600.
		return r[0] >= 0 && r[1] >= 0 && r[0] + r[2] <= width && r[1] + r[3] <= height;
	}

	[Fact]
	public void OptionsAreSavedToConfigAndReadAtTheNextLaunch()
	{
		using (var game = new Game())
		{
			// The last Slider line in the options window is the one whose value the next click
			// sets. Its four fields are x, y, width and height.
			string[] slider = game.Do("press Options", "look").Split('\n').Last(l => l.Contains("Slider")).Split('[', ']')[1].Split(' ');
			// Clicks one fifth of the way across the slider, 5 pixels below its top. A slider at x
			// 100 with width 200 is clicked at x 140, which gives the 0.2 music volume checked
			// next.
			game.Do("click " + (int.Parse(slider[0]) + int.Parse(slider[2]) / 5) + " " + (int.Parse(slider[1]) + 5));
			// A precision of two decimals lets the click land close to, not exactly on, the
			// one-fifth point.
			Assert.Equal(0.2f, game.Controller.soundManager.GetMusicVolume(), 2);
			game.Do("press Sound off", "press Full screen", "press 800 x 600", "press Show tutorials");
			Assert.Equal(0, game.Controller.soundManager.GetSoundVolume());
			Assert.False(Screen.fullScreen);
			Assert.Equal(800, Screen.width);
			// At 800 wide the 266 wide button is centred at x 267, which shows the menu layout
			// follows the new resolution.
			Assert.Contains("Button \"Select level\" [267 150 266 60]", game.Do("look"));
			game.Do("press cancel");
			// Cancelling the options writes config at the root of game.dir, beside Data.
			Assert.Contains("<showTutorial>1</showTutorial>", File.ReadAllText(Path.Combine(game.dir, "config")));

			// Relaunch quits and starts again on the same files with static state reset, so the
			// values below can only come from what was saved.
			game.Relaunch();
			Assert.Equal(0, game.Controller.soundManager.GetSoundVolume());
			Assert.Equal(0.2f, game.Controller.soundManager.GetMusicVolume(), 2);
			Assert.Equal(600, Screen.height);
			Assert.True(game.Controller.showTutorials);

			// The short wait gives the resolution change a frame to reach the field grid.
			game.Do("press Select level", "press 1", "press menu", "press options", "press 1920x1080", "wait 0.1");
			Grid grid = GameObject.Find("GameField").GetComponent<Grid>();
			// At 1080 high this is (1080 - 90 - 16) / 4, which is 974 / 4 = 243 with integer
			// division.
			Assert.Equal((1080 - 1080 / 12 - 1080 / 64) / 4, grid.squareSize);
			// The resolution is set on Screen directly, bypassing the options window, so the
			// window layout has to adapt on its own during the next frame.
			Screen.SetResolution(600, 450, false);   // a window narrower than any size offered
			Assert.True(Fits(game.Do("wait 0.1", "look"), "Window", 600, 450));
		}
	}

	[Fact]
	public void AchievementsAreReachedSavedQueuedAndListed()
	{
		using (var game = new Game())
		{
			Do(game, Win1);
			Assert.Contains("<cup>", game.Do("look"));
			Assert.Contains("Achievement unlocked", game.Do("look"));
			// achievesToShow is the static queue of achievements that are still waiting for their
			// window.
			Assert.Contains("Streak 1", string.Join(" ", AchievementController.achievesToShow.Select(a => a.name)));
			Assert.True(AchievementsData.Load(game.UserFile("player.svg")).GetAchievement("total_levels_completed1").achieved);
			// The unlock is written to the user's save path, and the copy in the Data folder stays
			// unachieved.
			Assert.False(AchievementsData.Load(Path.Combine(game.dir, "Data", "player.svg")).GetAchievement("total_levels_completed1").achieved);

			string all = game.Do("press achievements", "look");
			Assert.Contains("Window \"Achievements\"", all);
			// Each of the 33 achievements is listed with exactly one of the two marks.
			Assert.Equal(33, all.Split('\n').Count(l => l.Contains("<achieved>") || l.Contains("<not_achieved>")));

			game.Controller.gameData.SetMessageID("new_message");
			// Setting a message id writes it at once to local_messages.xml in the Data folder.
			Assert.Contains("new_message", File.ReadAllText(Path.Combine(game.dir, "Data", "local_messages.xml")));
		}
	}

	[Fact]
	public void TutorialsLeadThroughTheFirstLevel()
	{
		using (var game = new Game())
		{
			// Tutorials start off, so one press in Options turns them on before level 1 is
			// entered.
			game.Do("press Options", "press Show tutorials", "press cancel", "press Select level", "press 1");
			Assert.Contains("Label \"Click a cell next to", game.Do("look"));
			Screen.SetResolution(700, 500, false);   // a window narrower than any size offered
			Assert.True(Fits(game.Do("press menu", "press restart", "look"), "Box", 700, 500));
			// Cell 9 is not next to the ball at cell 7, so it stays empty.
			game.Do("cell 9");
			Assert.Equal('.', game.Cell(9));
			game.Do("cell 8");
			Assert.Contains("Label \"Collect the drops", game.Do("look"));
			game.Do("cell 9", "cell 15", "cell 16");
			Assert.Contains("Label \"A drop far away", game.Do("look"));
			game.Do("press Hide tutorial");
			Assert.False(game.Controller.showTutorials);
			Assert.DoesNotContain("Hide tutorial", game.Do("look"));
		}
	}

	[Fact]
	public void LimitedEditionOffersPremiumWhereTheFreePartEnds()
	{
		// Unlocked opens every level in the world file before launch, so only the premium limit
		// stands in the way.
		using (var game = new Game(setup: Game.Unlocked))
		{
			Assert.Contains("Window \"Limited edition\"", game.Do("press Exit", "look"));
			game.Do("press cancel", "press Select level", "press Forest");
			Assert.Contains("Window \"Limited edition\"", game.Do("look"));
			// Plays level 3 to a win. The waits let the blast and the end-of-level windows finish.
			game.Do("press cancel", "press Select level", "press 3", "cell 7", "cell 8", "cell 14", "cell 15", "wait 2", "cell 15", "cell 16", "wait 8");
			game.CloseAchievements();
			game.Do("press next");
			Assert.Contains("Window \"Free levels completed\"", game.Do("look"));
			game.Do("press Get premium");
			Assert.True(game.Controller.premium);
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void WindowButtonDoesNotFireTheMenuButtonBeneath()
	{
		using (var game = new Game())
		{
			// Pressing the locked block_2 opens the premium offer. The button pressed in that
			// window must not also reach the menu button beneath it.
			game.Do("press Select level", "press block_2", "press Get premium");
			Assert.True(game.Controller.premium);
			Assert.DoesNotContain("Window", game.Do("look"));
		}
	}

	[Fact]
	public void StatisticsCountLevelsAndSessions()
	{
		using (var game = new Game(statistics: true))
		{
			// Three pieces that do not finish the level, then home, count as one failed level. The
			// script is run twice below.
			const string fail = "press Select level|press 1|cell 8|cell 9|cell 10|press home";
			Do(game, fail);
			Do(game, fail);
			Do(game, Win1);
			game.CloseAchievements();
			// Restarting a random level counts as a random-level failure, and quit writes
			// statisticData.xml.
			game.Do("press home", "press Random level", "press menu", "press restart", "quit");
			StatisticData data = StatisticData.Load(Path.Combine(game.dir, "Data", "statisticData.xml"));
			Assert.Equal(2, data.totalLevelsFail);
			Assert.Equal(1, data.totalLevelsDone);
			Assert.Equal(1, data.totalRandomLevelsFail);
			Assert.True(data.totalPlayRandomTime > 0);
			Assert.Single(data.session);
		}
	}

	[Fact]
	public void CheatPanelButtonsDoWhatTheySay()
	{
		using (var game = new Game())
		{
			Do(game, Win1);
			game.CloseAchievements();
			game.Do("press home", "press Select level", "press 1");
			// The cheat button is only offered with this flag set. The wait gives it a frame to
			// appear.
			game.Controller.cheat = true;
			game.Do("wait 0.1", "press cheat", "press Add energy", "press Add bomb");
			// The start energy is 3, and Add energy makes it 4.
			Assert.Equal(4, game.Controller.currentEnergy);
			Assert.True(game.Controller.gotBomb);
			game.Do("press Clear solution");
			Assert.Empty(game.Controller.levelsData.GetLevelSolution());
			game.Do("press cheat", "press Reset achievements");
			Assert.False(AchievementsData.Load(game.UserFile("player.svg")).GetAchievement("total_levels_completed1").achieved);
			game.Do("press cheat", "press Reset game progress");
			// Resetting progress locks level 2 again after Win1 opened it.
			Assert.True(game.Controller.levelsData.levelBlocks[0].levels[1].locked);
			game.Do("press cheat", "press Close");
			Assert.DoesNotContain("Window", game.Do("look"));
			game.Do("press cheat", "press Skip level");
			Assert.Equal("scene_1_2", Application.loadedLevelName);
			Assert.Equal(3, game.Controller.levelsData.levelBlocks[0].levels[0].stars);
		}
	}

	[Fact]
	public void FinishingTheLastLevelCompletesTheGame()
	{
		using (var game = new Game(setup: Game.Unlocked))
		{
			// Forest is a premium block, so premium is switched on before it is entered.
			game.Controller.premium = true;
			game.Do("press Select level", "press Forest", "press 2", "cell 18", "cell 19", "cell 20", "wait 8");
			game.CloseAchievements();
			game.Do("press next");
			Assert.Equal("GameCompleted", Application.loadedLevelName);
			Assert.True(game.Controller.statisticData.totalPlayTime > 0);
			game.Do("click 500 400");
			Assert.Equal("MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void MusicCyclesTheLevelTracksAndQuitSaves()
	{
		using (var game = new Game())
		{
			// Each command returns its own printed lines, so the track names show which music the
			// level starts with and which one follows after 21 seconds.
			Assert.Contains("sound: music_level_2", game.Do("press Select level", "press 1"));
			Assert.Contains("sound: music_level_3", game.Do("wait 21"));
			Assert.Contains("sound: mushroom_place", game.Do("cell 8"));
			// The save file is deleted first, so its existence afterwards can only come from quit.
			File.Delete(game.UserFile("world.svg"));
			game.Do("quit");
			Assert.True(File.Exists(game.UserFile("world.svg")));
		}
	}
}
