/*
 * Keeps a ranked list of ScoreRaw entries in memory, loaded from a comma-separated file on Start
 * and written back in full on every NewScore. RankValue picks the compared field from SortBy,
 * falling back to Level for any other text. Both the ranking and the optional TextMesh display use
 * that value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One high-score table of up to MaxScores entries, ranked higher-first by the ScoreRaw field
/// named in SortBy, kept in a file one score a line as Name,Level,Kills,GameTime.
/// </summary>
public class HighScoreManager : MonoBehaviour
{
	public string FileName = "HighScores.hs";
	public string FileLoc = "playerData";
	public string SortBy = "Level";
	public int MaxScores = 10;
	public TextMesh Display;
	List<ScoreRaw> scores = new List<ScoreRaw>();
	
	void Start ()
	{
		ReadScores();
	}//Start
	
	string FilePath ()
	{
		return Application.dataPath+"/"+FileLoc+"/"+FileName;
	}//FilePath
	
	float RankValue (ScoreRaw score)
	{
		if(SortBy == "Kills")
		{
			return score.Kills;
		}
		else
		if(SortBy == "GameTime")
		{
			return score.GameTime;
		}
		return score.Level;
	}//RankValue
	
	public void ReadScores ()
	{
		scores.Clear();
		if(File.Exists(FilePath()))
		{
			foreach(string line in File.ReadAllLines(FilePath()))
			{
				string[] parsedString = line.Split(","[0]);
				ScoreRaw score = new ScoreRaw();
				score.Name = parsedString[0];
				score.Level = int.Parse(parsedString[1]);
				score.Kills = int.Parse(parsedString[2]);
				score.GameTime = float.Parse(parsedString[3]);
				scores.Add(score);
			}
		}
		ShowScores();
	}//ReadScores
	
	void ShowScores ()
	{
		if(Display)
		{
			string table = string.Empty;
			foreach(ScoreRaw score in scores)
			{
				table += score.Name+" "+RankValue(score)+"\n";
			}
			Display.text = table;
		}
	}//ShowScores
	
	public bool isHighScore (ScoreRaw score)
	{
		// Always true while the table holds fewer than MaxScores entries; otherwise the score must
		// strictly beat the last, lowest entry, so a tie does not qualify.
		return scores.Count < MaxScores || RankValue(score) > RankValue(scores[scores.Count - 1]);
	}//isHighScore
	
	public void NewScore (ScoreRaw score)
	{
		int rank = 0;
		// Skips past every entry worth as much or more, so a new score goes after its equals: with
		// values 5, 3, 3 and a new 3, rank ends at 3.
		while(rank < scores.Count && RankValue(scores[rank]) >= RankValue(score))
		{
			rank++;
		}
		scores.Insert(rank, score);
		if(scores.Count > MaxScores)
		{
			scores.RemoveRange(MaxScores, scores.Count - MaxScores);
		}
		List<string> lines = new List<string>();
		foreach(ScoreRaw entry in scores)
		{
			lines.Add(entry.Name+","+entry.Level+","+entry.Kills+","+entry.GameTime);
		}
		File.WriteAllLines(FilePath(), lines);
		ShowScores();
	}//NewScore
}//HighScoreManager
