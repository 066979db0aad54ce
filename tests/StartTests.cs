/*
 * Starts a fresh game and checks the main menu, the user files created at launch and the default
 * music volume. A locked level is then pressed to confirm it plays the wrong sound and stays on
 * the menu. The test also checks that nothing printed an exception.
 */
using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void LaunchShowsTheMainMenuAndSeedsTheUserFiles()
	{
		using (var game = new Game())
		{
			string screen = game.Do("look");
			Assert.Contains("scene: MainMenu", screen);
			Assert.Contains("Button \"Select level\"", screen);
			Assert.Contains("Button \"Random level\"", screen);
			Assert.True(File.Exists(game.UserFile("world.svg")));
			Assert.True(File.Exists(game.UserFile("player.svg")));
			Assert.Equal(0.75f, game.Controller.soundManager.GetMusicVolume());

			string levels = game.Do("press Select level", "look");
			Assert.Contains("Forest /  (0 / 2)", levels);
			Assert.Contains("sound: wrong", game.Do("press 2"));
			Assert.Equal("MainMenu", UnityEngine.Application.loadedLevelName);
			Assert.DoesNotContain("Exception", string.Join("\n", game.output));
		}
	}
}
