// Drives the game as a player does: the host's scenes and commands, with a fresh prefs file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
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
		Host.Start();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected static string Do(params string[] commands) => string.Concat(commands.Select(Host.Execute));

	public virtual void Dispose()
	{
		Assert.Empty(Engine.Errors);
		File.Delete(prefsFile);
	}
}
