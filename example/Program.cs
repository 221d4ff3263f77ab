/*
 * Drives the game from standard input. Main builds the first scene (the first command-line
 * argument, or else SplashScene), then hands each line to Execute until input ends or a script
 * asks to quit, and prints "quit" only in that second case. Execute splits a line on spaces and
 * picks a command by its first word and word count. Only wait and press advance frames; click,
 * axis and show act at once.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game at the scene named on the command line, then runs one typed command a line
/// until input ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Start(args.Length > 0 ? args[0] : "SplashScene");
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null)
			Execute(line);
		if (Host.quitRequested)
			Console.WriteLine("quit");
	}

	public static void Execute(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : string.Empty;
		// Seconds become frames by dividing by the frame time and rounding: at 0.02 s a frame,
		// "wait 1.5" runs 75 frames.
		if (command == "wait" && words.Length == 2)
			Host.RunFrames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime));
		else if (command == "click" && words.Length == 2)
			Click(words[1]);
		else if (command == "press" && words.Length == 2)
		{
			Host.PressButton(words[1]);
			// A press counts as down only during the next frame, so one frame runs here for
			// scripts to read it.
			Host.RunFrames(1);
		}
		else if (command == "axis" && words.Length == 3)
			Host.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
		else if (command == "show" && words.Length == 2)
			Show(words[1]);
		else if (command != string.Empty)
			Console.WriteLine("commands: wait SECONDS, click NAME, press BUTTON, axis NAME VALUE, show NAME");
	}

	// A Button is clicked, a Toggle flipped.
	private static void Click(string name)
	{
		GameObject target = GameObject.Find(name);
		Button button = target != null ? target.GetComponent<Button>() : null;
		Toggle toggle = target != null ? target.GetComponent<Toggle>() : null;
		if (button != null)
			button.onClick.Invoke();
		else if (toggle != null)
			toggle.isOn = !toggle.isOn;
		else
			Console.WriteLine("nothing to click named " + name);
	}

	private static void Show(string name)
	{
		GameObject target = GameObject.Find(name);
		Console.WriteLine(target == null ? "nothing named " + name : name + " at " + target.transform.position + " facing " + target.transform.eulerAngles);
	}
}
