using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, in a data folder of its own, and plays typed lines.
/// </summary>
public static class Play
{
	public static string Folder;

	/// <summary>
	/// settings is the text of PR.stgs: the start's own file when left out, no file when null.
	/// </summary>
	public static void Begin (int level, string settings = "default")
	{
		Folder = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Folder+"/playerData");
		if(settings == "default")
		{
			settings = File.ReadAllText(AppContext.BaseDirectory+"playerData/PR.stgs");
		}
		if(settings != null)
		{
			File.WriteAllText(Folder+"/playerData/PR.stgs", settings);
		}
		Application.dataPath = Folder;
		Program.Begin(level);
	}
	
	public static void Lines (params string[] lines)
	{
		foreach(string line in lines)
		{
			Program.Run(line);
		}
	}
	
	public static T Find<T> (string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
	
	public static string Selected ()
	{
		return Find<MenuManager>("MenuManager").CurrentButton.name;
	}
	
	public static string[] Scores ()
	{
		return File.ReadAllLines(Folder+"/playerData/HighScores.hs");
	}
}
