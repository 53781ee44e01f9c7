// The start: plays Unity's part. It registers the scenes, loads the first one, runs the frames and
// takes a player's commands, one a line, until the end of its input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	static bool started;

	/// <summary>Registers the scenes and loads the first, as Unity does when the game starts.</summary>
	public static void Start()
	{
		if (!started) Scenes.Register();
		started = true;
		Engine.Reset();
		Engine.LoadLevel("Load");
		Engine.Frame();
	}

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var output = Execute(line);
			Console.Write(output);
			if (line.Trim() == "quit") return;
		}
		Engine.Quit();
	}

	/// <summary>Runs one command and returns what it prints.</summary>
	public static string Execute(string command)
	{
		var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string verb = words[0], arg = words.Length > 1 ? words[1].Trim() : "";
		switch (verb)
		{
			case "tap": return Tap(arg);
			case "click":
				if (!dfGUIManager.Click(arg)) GUI.Click(arg);
				Engine.Frame();
				return "";
			case "key":
				var parts = arg.Split(' ');
				float held = parts.Length > 1 ? Number(parts[1]) : 0;
				foreach (var name in parts[0].Split('+')) Input.Press(Input.Key(name), held);
				Engine.Run(held + Engine.Step * 2);
				return "";
			case "wait": Engine.Run(Number(arg)); return "";
			case "look": return Look();
			case "load":
				Application.LoadLevel(arg);
				Engine.Frame();
				return "";
			case "pause": Engine.Pause(true); return "";
			case "resume": Engine.Pause(false); Engine.Frame(); return "";
			case "quit": Engine.Quit(); return "";
			default: return "unknown command: " + verb + "\n";
		}
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>A touch where the scene object is seen, so that the game's own raycast finds it.</summary>
	static string Tap(string name)
	{
		var target = GameObject.Find(name);
		if (target == null) return name + " is not in the scene\n";
		var collider = target.GetComponentInChildren<Collider>();
		var point = collider != null ? collider.transform.TransformPoint(collider.center) : target.transform.position;
		var screen = Camera.main.WorldToScreenPoint(point);
		if (screen.z <= 0 || screen.x < 0 || screen.y < 0 || screen.x > Screen.width || screen.y > Screen.height)
			return name + " is not in view\n";
		Input.Tap(new Vector2(screen.x, screen.y));
		Engine.Frame();
		Engine.Frame();
		return "";
	}

	/// <summary>What a player sees: the visible DF-GUI controls, the IMGUI labels, where the camera is.</summary>
	static string Look()
	{
		var text = new StringBuilder();
		foreach (var line in dfGUIManager.Look()) text.AppendLine(line);
		foreach (var label in GUI.Drawn) text.AppendLine(label);
		var cam = Camera.main;
		if (cam != null) text.AppendLine("camera at " + cam.transform.position + " looking " + cam.transform.forward);
		return text.ToString();
	}
}
