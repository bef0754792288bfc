// The player: does the Unity host's part and no more. It creates the first scene's object "GlobalScripts" with
// GameStarter, runs frames until Application.Quit, and reads typed lines from standard input that stand for
// Unity's input and physics: tap PATH | click PATH | key NAME | touch PATH OTHER | wait SECONDS | show | pause |
// resume | quit (a path with spaces in "touch" goes in double quotes). On a terminal, frames run in real time;
// with redirected input, each line is followed by one frame (wait runs its frames) and the end of input quits.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

static class Program
{
	static int Main()
	{
		var lines = new BlockingCollection<string>();
		var reader = new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true };
		reader.Start();
		bool interactive = !Console.IsInputRedirected;

		new GameObject("GlobalScripts").AddComponent<GameStarter>();
		Host.Frame();
		var clock = Stopwatch.StartNew();
		double next = 0;
		double waitUntil = 0;
		while (!Host.QuitRequested)
		{
			string line;
			if (interactive)
			{
				if (Time.time >= waitUntil && lines.TryTake(out line)) waitUntil = Run(line, true);
				if (lines.IsCompleted) break;
				next += Time.deltaTime;
				Host.Frame();
				int ms = (int)((next - clock.Elapsed.TotalSeconds) * 1000);
				if (ms > 0) Thread.Sleep(ms);
			}
			else
			{
				if (!lines.TryTake(out line, Timeout.Infinite)) break;
				if (Run(line, false) < 0 && !Host.QuitRequested) Host.Frame();
			}
		}
		Host.Quit();
		return 0;
	}

	// Runs one command; returns the game time to wait until (interactive wait), or -1 when the command did not run frames.
	static double Run(string line, bool interactive)
	{
		line = line.Trim();
		if (line.Length == 0) return -1;
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim().Trim('"');
		switch (cmd)
		{
			case "tap": if (!Host.Tap(arg)) Console.WriteLine("tap: no control took the tap at " + arg); break;
			case "click": if (!Host.Click(arg)) Console.WriteLine("click: no object at " + arg); break;
			case "key":
				KeyCode key;
				if (Enum.TryParse(arg, true, out key)) Host.Key(key); else Console.WriteLine("key: unknown KeyCode " + arg);
				break;
			case "touch":
				List<string> a = Split(line.Substring(sp + 1));
				if (a.Count != 2 || !Host.Touch(a[0], a[1])) Console.WriteLine("touch: need two object paths: touch PATH OTHER");
				break;
			case "wait":
				float s;
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) { Console.WriteLine("wait: need seconds"); break; }
				if (interactive) return Time.time + s;
				Host.Wait(s);
				return Time.time;
			case "show": foreach (string l in Host.Show()) Console.WriteLine(l); break;
			case "pause": Host.Pause(true); break;
			case "resume": Host.Pause(false); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command: " + cmd + " (tap, click, key, touch, wait, show, pause, resume, quit)"); break;
		}
		return -1;
	}

	static List<string> Split(string s)
	{
		var parts = new List<string>();
		int i = 0;
		while (i < s.Length)
		{
			if (s[i] == ' ') { i++; continue; }
			int end = s[i] == '"' ? s.IndexOf('"', i + 1) : s.IndexOf(' ', i);
			if (end < 0) end = s.Length;
			parts.Add(s.Substring(s[i] == '"' ? i + 1 : i, end - (s[i] == '"' ? i + 1 : i)));
			i = end + 1;
		}
		return parts;
	}
}
