/*
 * Re-reads high scores through the HighScoreManager on HSMangerObj; Reload does nothing if none
 * was found at Start.
 */
using UnityEngine;

public class ReloadHighScores : MonoBehaviour
{
	public GameObject HSMangerObj;
	HighScoreManager hsManager;
	
	void Start ()
	{
		if(HSMangerObj)
		{
			hsManager = HSMangerObj.GetComponent<HighScoreManager>();
		}
	}
	
	public void Reload ()
	{
		if(hsManager)
		{
			hsManager.ReadScores();
		}
	}
}
