using System;
using UnityEngine;

/// <summary>
/// Starts the game at level 0, or at the level given, and plays it with the lines typed on
/// standard input; see README.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		Application.dataPath = AppContext.BaseDirectory.TrimEnd('/');
		Begin(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while(!Player.Quitting && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}//Main
	
	public static void Begin (int level)
	{
		Player.Reset();
		Levels.Register();
		Application.LoadLevel(level);
		Player.Frame();
	}//Begin
	
	/// <summary>
	/// Carries out one line of the player's input.
	/// </summary>
	public static void Run (string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch(words[0])
			{
			case "press":
				Push(Key(words[1]));
				break;
			case "hold":
				Input.Set(Key(words[1]), true);
				Frames(1);
				break;
			case "release":
				Input.Set(Key(words[1]), false);
				Frames(1);
				break;
			case "click":
				Player.Point(GameObject.Find(words[1]));
				Push(KeyCode.Mouse0);
				break;
			case "pad":
				Input.SetAxis(words[1], float.Parse(words[2]));
				Frames(1);
				break;
			case "padbutton":
				Push(words[1]);
				break;
			case "wait":
				Frames(Mathf.RoundToInt(float.Parse(words[1]) * 60));
				break;
			case "show":
				Console.Write(Player.Print());
				break;
			default:
				throw new FormatException();
			}
		}
		catch(Exception)
		{
			Console.WriteLine("Can't read '"+line+"'. Lines: press KEY, hold KEY, release KEY, click NAME, pad AXIS VALUE, padbutton NAME, wait SECONDS, show.");
		}
	}//Run
	
	static KeyCode Key (string name)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), name);
	}//Key
	
	/// <summary>
	/// A key, mouse button or pad button goes down in one frame and up in the next.
	/// </summary>
	static void Push (object input)
	{
		Input.Set(input, true);
		Frames(1);
		Input.Set(input, false);
		Frames(1);
	}//Push
	
	static void Frames (int count)
	{
		for(int i = 0; i < count && !Player.Quitting; i++)
		{
			Player.Frame();
		}
	}//Frames
}//Program
