/*
 * Reads commands from standard input and turns each one into input or time for the engine host.
 * Main stamps log lines with game time and starts the first scene. It then strips each line's
 * comment, splits the line into words and hands them to Run, whose first word picks one EngineHost
 * call. Bad numbers, unknown key names or missing arguments are answered with "? " and the line,
 * and reading goes on.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: starts the game at scene 0, runs its frames and reads the player's commands,
/// one a line, from standard input (shared/JOBS.md). An optional argument seeds Random.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		EngineHost.onLog = line => Console.WriteLine("[" + Time.time.ToString("F2", CultureInfo.InvariantCulture) + "] " + line);
		Scenes.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Text from the first # on is dropped and spaces or tabs split words, so "tap 10 20 #
			// corner" gives three words and a comment-only line is skipped.
			string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// A missing argument throws IndexOutOfRangeException and an unknown key name
			// ArgumentException; both are caught below.
			try { Run(words); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("? " + line.Trim()); }
		}
	}

	static float F(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	public static void Run(string[] w)
	{
		switch (w[0])
		{
			case "wait": EngineHost.Run(F(w[1])); break;
			case "tap":
				// With two numbers this taps that screen point; with one word it taps the object
				// of that name or tag, at its collider's center or its position.
				if (w.Length > 2) EngineHost.Tap(F(w[1]), F(w[2]));
				else
				{
					GameObject target = EngineHost.FindNamed(w[1]);
					if (!target) { Console.WriteLine("? nothing named " + w[1]); break; }
					Vector3 p = EngineHost.ScreenPointOf(target);
					EngineHost.Tap(p.x, p.y);
				}
				break;
			case "press": EngineHost.PointerDown(F(w[1]), F(w[2])); break;
			case "move": EngineHost.PointerMove(F(w[1]), F(w[2])); break;
			case "release": EngineHost.PointerUp(); break;
			case "key": EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "axis": EngineHost.SetAxes(F(w[1]), F(w[2])); break;
			case "tilt": EngineHost.Tilt(new Vector3(F(w[1]), F(w[2]), F(w[3]))); break;
			case "pause": EngineHost.PauseApp(); break;
			case "show": foreach (string s in EngineHost.Screenshot()) Console.WriteLine("  " + s); break;
			default: Console.WriteLine("? " + string.Join(" ", w)); break;
		}
	}
}
