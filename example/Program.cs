using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: plays the Unity player's part. It loads the Lobby scene and reads one command a line;
/// after each it prints the new log lines and the screen. End of input quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.Start("Lobby");
		Host.Wait(0.2f);
		Print();
		string line;
		while (Host.running && (line = Console.ReadLine()) != null)
		{
			var parts = line.Trim().Split(' ', 2);
			var arg = parts.Length > 1 ? parts[1] : "";
			bool ok = true;
			switch (parts[0])
			{
				case "tap": ok = Host.Tap(arg); break;
				case "press": ok = Host.Press(arg); break;
				case "escape": Host.Escape(); break;
				case "wait": Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "pause": Host.Pause(true); break;
				case "resume": Host.Pause(false); break;
				case "back": ok = Scenes.Back(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "quit": Host.Quit(); break;
				case "": continue;
				default: ok = false; break;
			}
			Console.WriteLine("> " + line + (ok ? "" : "   (nothing to do that with)"));
			Print();
		}
		Host.Quit();
		Print();
	}

	static void Print()
	{
		foreach (var l in Host.TakeLog())
			Console.WriteLine("log: " + l);
		if (Host.running)
			Console.WriteLine(Host.Show());
	}
}
