// Drives the game as a player does: the host's scenes and commands, with a fresh prefs file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.GetTempFileName();

	protected GameTest()
	{
		File.Delete(prefsFile);
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		PlayerPrefs.Reload();
		Engine.Errors.Clear();
		Start();
	}

	/// <summary>A new start of the game, from one fixed seed, so that chance decides alike on every run.</summary>
	protected static void Start()
	{
		Random.seed = 1;
		Host.Start();
	}

	/// <summary>A returning player (SD chosen, the tutorial done) with these prefs, in the Game scene
	/// once the load screen has faded.</summary>
	protected static void Returning(params (string key, int value)[] prefs)
	{
		PlayerPrefs.SetInt("Quality", 0);
		PlayerPrefs.SetInt("First", 0);
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		Start();
		Do("wait 3");
		Assert.Equal("Game", Engine.LoadedLevel);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected static string Do(params string[] commands) => string.Concat(commands.Select(Host.Execute));

	public virtual void Dispose()
	{
		Assert.Empty(Engine.Errors);
		File.Delete(prefsFile);
	}
}
