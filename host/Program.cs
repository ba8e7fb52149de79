using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The example host: builds scene 0 (or the developer tool's scene an argument names, ToolScenes),
/// runs frames in real time, prints the screen and reads commands (tap, drag, type, back, wait,
/// gui, field, show, quit) from standard input, typed or piped.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		var commands = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) commands.Add(l); commands.CompleteAdding(); }) { IsBackground = true }.Start();
		// The screen is printed as it changes, frame by frame from the first one on.
		string last = null;
		Player.AfterStep = () => { var screen = Player.Screen(); if (screen != last) Console.Write(last = screen); };
		Player.Start(args.Length > 0 ? ToolScenes.All[args[0]] : null);
		while (true)
		{
			string line;
			if (!commands.TryTake(out line, 0))
			{
				if (commands.IsCompleted)
					return;
				Player.Step();
				continue;
			}
			var words = line.Trim().Split(' ', 2);
			var arg = words.Length > 1 ? words[1] : "";
			Console.WriteLine("> " + line.Trim());
			try
			{
				switch (words[0])
				{
					case "tap": Player.Tap(arg); break;
					case "drag": Player.Drag(arg.Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
					case "type": Player.Type(arg); break;
					case "back": Player.Back(); break;
					case "wait": Player.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
					case "gui": Engine.PressGuiButton(arg); Player.Step(); break;
					case "field": Engine.SetGuiField(int.Parse(arg.Split(' ', 2)[0]), arg.Split(' ', 2).ElementAtOrDefault(1) ?? ""); Player.Step(); break;
					case "show": Console.Write(last = Player.Screen()); break;
					case "quit": return;
					case "": break;
					default: Console.WriteLine("commands: tap NAME, drag NAME NAME..., type TEXT, back, wait SECONDS, gui LABEL, field INDEX TEXT, show, quit"); break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + e.Message);
			}
		}
	}
}
