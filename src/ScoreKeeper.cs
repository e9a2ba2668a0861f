/*
 * Holds one run's score as a ScoreRaw and hands it to every linked HighScoreManager. isHighScore
 * asks each manager, and AddScore submits the score to all of them at most once per ScoreKeeper.
 */
using UnityEngine;

[System.Serializable]
public class ScoreRaw
{
	public string Name = "---";
	public int Level;
	public int Kills;
	public float GameTime;
	public void PrintDebug()
	{
		Debug.Log(">"+Name+":");
		Debug.Log("     -Level: "+Level);
		Debug.Log("     -Kills: "+Kills);
		Debug.Log("     -Time: "+GameTime);
	}
}

public class ScoreKeeper : MonoBehaviour
{
	public GameObject[] HSManagers;
	HighScoreManager[] hsManagers;
	
	/// <summary>
	/// Public, and GetScore returns this same object, so callers change the kept record.
	/// </summary>
	public ScoreRaw SCORE = new ScoreRaw();
	
	bool SCORE_ADDED;
	
	void Start ()
	{
		if(HSManagers.Length > 0)
		{
			hsManagers = new HighScoreManager[HSManagers.Length];
			for(int i = 0;i < HSManagers.Length;i++)
			{
				hsManagers[i] = HSManagers[i].GetComponent<HighScoreManager>();
			}
		}
	}
	
	public void Set (string newName, int newLevel, int newKills, float newTime)
	{
		SCORE.Name = newName;
		SCORE.Level = newLevel;
		SCORE.Kills = newKills;
		SCORE.GameTime = newTime;
	}
	
	public ScoreRaw GetScore (bool killObj = false)
	{
		return SCORE;
	}
	
	/// <summary>
	/// True only when every manager accepts the score; the loop stops at the first refusal.
	/// </summary>
	public bool isHighScore ()
	{
		bool result = true;
		for(int i = 0;i < hsManagers.Length && result != false;i++)
		{
			if(!hsManagers[i].isHighScore(SCORE))
			{
				result = false;
			}
		}

		return result;
	}
	
	public void AddScore ()
	{
		// SCORE_ADDED is never reset here, so any later call only logs an error.
		if(!SCORE_ADDED)
		{
			for(int i = 0;i < hsManagers.Length;i++)
			{
				hsManagers[i].NewScore(SCORE);
			}
			SCORE_ADDED = true;
		}
		else
		{
			Debug.LogError("Score has already been added. STOP IT YOU FUCKING PIECE OF SHIT.");
		}
	}	
}
