using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game through the player: a fresh world, the game's static state reset, a temporary
/// HOME and its own copy of the data folder (config is written beside it).
/// </summary>
public sealed class Game : IDisposable
{
	public readonly string dir = Path.Combine(Path.GetTempPath(), "grid-game-" + Guid.NewGuid().ToString("N"));
	public readonly List<string> output = new List<string>();

	/// <summary>The game's static state as it is before any game runs.</summary>
	static readonly Dictionary<FieldInfo, object> initial = typeof(ControllerScript).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters)
		.ToDictionary(f => f, f => f.GetValue(null));

	readonly int seed;
	readonly bool statistics;
	Player player;

	public Game(int seed = 1, bool statistics = false, Action<string> setup = null)
	{
		this.seed = seed;
		this.statistics = statistics;
		Directory.CreateDirectory(Path.Combine(dir, "Data"));
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
			File.Copy(file, Path.Combine(dir, "Data", Path.GetFileName(file)));
		Directory.CreateDirectory(Path.Combine(dir, "home", ".config"));
		setup?.Invoke(dir);
		Launch();
	}

	/// <summary>Quits and starts the game again on the same files.</summary>
	public void Relaunch()
	{
		Do("quit");
		Launch();
	}

	void Launch()
	{
		foreach (var field in initial)
			field.Key.SetValue(null, field.Value is System.Collections.IList ? Activator.CreateInstance(field.Value.GetType()) : field.Value);
		Environment.SetEnvironmentVariable("HOME", Path.Combine(dir, "home"));
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
		Host.output = output.Add;
		player = new Player(Path.Combine(dir, "Data"), seed, statistics);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		int from = output.Count;
		foreach (string command in commands) player.Run(command);
		return string.Join("\n", output.Skip(from));
	}

	/// <summary>Opens every level and block of the shipped world before the start.</summary>
	public static void Unlocked(string dir)
	{
		string world = Path.Combine(dir, "Data", "world.svg");
		File.WriteAllText(world, File.ReadAllText(world).Replace("locked=\"true\"", "locked=\"false\""));
	}

	/// <summary>The field as `look` prints it, top row first, without the cell numbers.</summary>
	public string[] Field()
	{
		return Player.Look().Split('\n').Skip(1).TakeWhile(l => l.Length > 5 && char.IsDigit(l[3])).Select(l => l.Substring(5)).ToArray();
	}

	/// <summary>The mark `look` prints for field cell n.</summary>
	public char Cell(int n)
	{
		string[] rows = Field();
		return rows[rows.Length - 1 - n / rows[0].Length][n % rows[0].Length];
	}

	/// <summary>Steps through the queued achievement windows.</summary>
	public void CloseAchievements()
	{
		for (string screen = Do("look"); screen.Contains("Window \"Achievement unlocked\""); screen = Do("look"))
			Do(screen.Contains("Button <next>") ? "press next" : "press ok");
	}

	public ControllerScript Controller { get { return GameObject.FindWithTag("GameController").GetComponent<ControllerScript>(); } }
	public string UserFile(string name) { return Path.Combine(Controller.GetSavePath(false), name); }

	public void Dispose()
	{
		Host.output = Console.WriteLine;
		try { Directory.Delete(dir, true); } catch (IOException) { }
	}
}
