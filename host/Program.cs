// The start: a console program that plays the engine's part. It starts the ranking server stand-in, builds the
// scene, then reads one command a line from standard input until "quit" or the end of input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: tap BUTTON | drag X1 Y1 X2 Y2 | swipe left|right | aim ENEMY [head] | fire SECONDS | back | wait SECONDS | answer TEXT | show | quit";

	public static int Main()
	{
		// PREFS: the save file (default PlayerPrefs.json in the current folder).
		string prefs = Path.GetFullPath(Environment.GetEnvironmentVariable("PREFS") ?? "PlayerPrefs.json");
		using (var server = new RankingServer())
		{
			Scene.Build(Path.Combine(AppContext.BaseDirectory, "data"), prefs, server.Url);
			Console.WriteLine(Player.Show());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				// Text after '#' is a comment.
				int hash = line.IndexOf('#');
				string[] w = (hash < 0 ? line : line.Substring(0, hash)).Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				string rest = w.Length > 1 ? w[1].Trim() : "";
				if (w[0] == "quit") break;
				string error;
				try
				{
					error = Run(w[0], rest);
				}
				catch (Exception e)
				{
					error = e.GetType().Name + ": " + e.Message;
				}
				Console.WriteLine(error == null ? "ok" : "error: " + error);
			}
			// As the engine does when the application quits, the prefs are written.
			PlayerPrefs.Save();
		}
		return 0;
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static string Run(string command, string rest)
	{
		string[] a = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (command)
		{
			case "tap":
				return Player.Tap(rest);
			case "drag":
				Player.Drag(new Vector2(Number(a[0]), Number(a[1])), new Vector2(Number(a[2]), Number(a[3])));
				return null;
			case "swipe":
				if (rest != "left" && rest != "right") return "swipe left or swipe right";
				Player.Swipe(rest == "left");
				return null;
			case "aim":
				return Player.Aim(a[0], a.Length > 1 && a[1] == "head");
			case "fire":
				return Player.Fire(a.Length > 0 ? Number(a[0]) : 0f);
			case "back":
				Player.Back();
				return null;
			case "wait":
				Player.Wait(Number(a[0]));
				return null;
			case "answer":
				return Player.Answer(rest);
			case "show":
				Console.WriteLine(Player.Show());
				return null;
			default:
				return "unknown command " + command + "; " + Usage;
		}
	}
}
