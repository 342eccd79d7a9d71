using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts each test from the defaults, with the host's scenes, and drives the game with the
/// host's typed commands.
/// </summary>
public abstract class Play
{
	protected StringWriter output = new StringWriter ();

	protected static Preferences Prefs { get { return Preferences.Instance; } }

	protected Play ()
	{
		Console.SetOut (output);
		Prefs.Reset ();
		Time.timeScale = 1f;
		Scenes.Register ();
	}

	protected static void Run (params string[] commands)
	{
		foreach (var command in commands)
			Program.Command (command);
	}

	protected static GameObject Find (string name)
	{
		return Program.Find (name);
	}

	protected static void Load (string scene)
	{
		Application.LoadLevel (scene);
		Run ("wait 0.02");
	}

	protected string LastLine (string start)
	{
		return output.ToString ().Split ('\n').Last (l => l.StartsWith (start)).Trim ();
	}
}
