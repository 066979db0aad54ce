// The host's part: drives the engine stand-in from commands, one a line, and prints what happens.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class Player
{
	/// <summary>
	/// The statistics flag is stored before Register because SetController copies
	/// Scenes.gatherStatistic into each GameController it builds. The closing Wait runs 0.1 seconds
	/// of frames before any command is read.
	/// </summary>
	public Player(string dataPath, int seed, bool statistics)
	{
		Host.Reset(dataPath, seed);
		Scenes.gatherStatistic = statistics;
		Scenes.Register();
		Host.Start();
		Wait(0.1f);
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public bool Run(string line)
	{
		// Splitting at the first space only keeps the rest as one argument, so "press Level
		// select" gives the command press and the text "Level select". A blank line gives an empty
		// command, which does nothing.
		string[] parts = line.Trim().Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "look": Host.output(Look()); break;
			case "cell": ClickCell(int.Parse(arg)); break;
			case "press": Press(arg); break;
			case "click":
				string[] xy = arg.Split(' ');
				// Commands give Y from the top, while the mouse counts from the bottom: with a
				// screen 600 high, "click 100 50" moves to (100, 550).
				ClickScreen(Number(xy[0]), Screen.height - Number(xy[1]));
				break;
			case "wait": Wait(Number(arg)); break;
			case "quit": Host.Quit(); break;
			case "": break;
			default: Host.output("unknown command: " + parts[0] + " (look, cell N, press TEXT, click X Y, wait S, quit)"); break;
		}
		return !Host.quit;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same on every locale. Bad text throws, and Run does
	/// not catch it.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	public void Wait(float seconds)
	{
		// The frame count is the seconds divided by the frame time, rounded, and is checked again
		// on each pass: 1 second at 0.02 gives 50 frames. Quitting ends the loop early.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Host.quit; i++) Host.Frame();
	}

	void ClickScreen(float x, float y)
	{
		Host.MoveMouse(x, y);
		// Press and release fall in different frames, so the GUI sees a down and then an up. The
		// final Wait gives the click a second to play out.
		Host.MouseDown();
		Host.Frame();
		Host.MouseUp();
		Host.Frame();
		Wait(1);
	}

	static Grid Field()
	{
		GameObject field = GameObject.Find("GameField");
		return field == null ? null : field.GetComponent<Grid>();
	}

	void ClickCell(int number)
	{
		Grid grid = Field();
		if (grid == null) { Host.output("no field in this scene"); return; }
		Vector3 point = Camera.main.WorldToScreenPoint(grid.NumberToPixels(number));
		ClickScreen(point.x, point.y);
	}

	/// <summary>Clicks the last drawn button (then label or picture) whose text or picture is text.</summary>
	void Press(string text)
	{
		Func<GuiItem, bool> named = item => string.Equals((item.text ?? "").Trim(), text, StringComparison.OrdinalIgnoreCase)
			|| string.Equals(item.picture, text, StringComparison.OrdinalIgnoreCase);
		// Buttons and toggles win over other items with the same text. Among matches the last
		// drawn is taken, because it lies on top.
		GuiItem found = Host.screen.LastOrDefault(i => (i.kind == "Button" || i.kind.StartsWith("Toggle")) && named(i))
			?? Host.screen.LastOrDefault(i => i.kind != "Window" && named(i));
		if (found == null) { Host.output("nothing to press named " + text); return; }
		// Rect y counts from the top, so the centre is flipped into mouse coordinates.
		ClickScreen(found.rect.x + found.rect.width / 2, Screen.height - (found.rect.y + found.rect.height / 2));
	}

	/// <summary>The scene, the field (top row first, a character a tag) and the GUI of the last frame.</summary>
	public static string Look()
	{
		var text = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
		Grid grid = Field();
		if (grid != null)
			for (int row = grid.squareCountVertical - 1; row >= 0; row--)
			{
				// Each row starts with the number of its first cell: with width 6, row 3 prints
				// 18.
				text.Append((row * grid.squareCountHorizontal).ToString().PadLeft(4) + " ");
				for (int col = 0; col < grid.squareCountHorizontal; col++)
				{
					Vector3 at = grid.NumberToPixels(row * grid.squareCountHorizontal + col);
					string[] tags = Physics.RaycastAll(new Ray(at, new Vector3(0, 0, 1))).Select(h => h.transform.gameObject.tag).ToArray();
					// The first tag in Marks order decides, so a ball over an erg prints B.
					string[] mark = Scenes.Marks.FirstOrDefault(m => tags.Contains(m[0]));
					text.Append(mark == null ? "." : mark[1]);
				}
				text.Append("\n");
			}
		foreach (GuiItem item in Host.screen)
			text.Append("  " + item.kind + (string.IsNullOrEmpty(item.text) ? "" : " \"" + item.text.Replace("\n", " / ") + "\"")
				+ (item.picture == null ? "" : " <" + item.picture + ">") + " " + item.rect + "\n");
		return text.ToString().TrimEnd('\n');
	}
}

public static class Program
{
	public static int Main(string[] args)
	{
		int seed = Environment.TickCount;
		int at = Array.IndexOf(args, "--seed");
		// --seed needs a value after it; without one the tick count stays, and a value that is not
		// a number throws.
		if (at >= 0 && at + 1 < args.Length) seed = int.Parse(args[at + 1]);
		// The per-user folder the game writes to is named only where it already exists.
		Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify));
		var player = new Player(Path.Combine(AppContext.BaseDirectory, "Data"), seed, args.Contains("--statistics"));
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
			player.Run(line);
		// Input that ends without a quit still shuts the host down.
		if (!Host.quit) Host.Quit();
		return 0;
	}
}
