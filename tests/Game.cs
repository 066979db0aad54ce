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
	readonly Player player;

	public Game(int seed = 1, bool statistics = false, Action<string> setup = null)
	{
		foreach (Type type in typeof(ControllerScript).Assembly.GetTypes())
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			type.TypeInitializer?.Invoke(null, null);
		}
		Directory.CreateDirectory(Path.Combine(dir, "Data"));
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
			File.Copy(file, Path.Combine(dir, "Data", Path.GetFileName(file)));
		Directory.CreateDirectory(Path.Combine(dir, "home", ".config"));
		Environment.SetEnvironmentVariable("HOME", Path.Combine(dir, "home"));
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
		setup?.Invoke(dir);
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

	public ControllerScript Controller { get { return GameObject.FindWithTag("GameController").GetComponent<ControllerScript>(); } }
	public string UserFile(string name) { return Path.Combine(dir, "home", ".config", "EllaLia", "MushroomCommander", name); }

	public void Dispose()
	{
		Host.output = Console.WriteLine;
		try { Directory.Delete(dir, true); } catch (IOException) { }
	}
}
