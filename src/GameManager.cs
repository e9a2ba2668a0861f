using UnityEngine;

/// <summary>
/// Pauses and unpauses the game with the Pause input, quits it with the Quit input while paused,
/// and ends it: the score goes to the tables and the menu level loads.
/// </summary>
public class GameManager : MonoBehaviour
{
	public GameObject PauseMenuObj;
	public GameObject ScoreKeeperObj;
	public int MenuLevel = 1;
	PauseMenu pauseMenu;
	ScoreKeeper scoreKeeper;
	InputStorage inputManager;
	
	void Start ()
	{
		if(GameObject.FindGameObjectWithTag("InputManager"))
		{
			inputManager = GameObject.FindGameObjectWithTag("InputManager").GetComponent<InputStorage>();
		}
		if(PauseMenuObj)
		{
			pauseMenu = PauseMenuObj.GetComponent<PauseMenu>();
		}
		if(ScoreKeeperObj)
		{
			scoreKeeper = ScoreKeeperObj.GetComponent<ScoreKeeper>();
		}
	}//Start
	
	void Update ()
	{
		// The bound keys on a keyboard; the pad's Start and Back otherwise, as PauseMenu tells.
		bool keys = inputManager && !inputManager.UseingJoypad;
		if(keys && Input.GetKeyDown(inputManager.GetInput("Pause")) || !keys && Input.GetButtonDown("Start"))
		{
			pauseMenu.Toggle();
		}
		else
		if(pauseMenu.isPaused() && (keys && Input.GetKeyDown(inputManager.GetInput("Quit")) || !keys && Input.GetButtonDown("Back")))
		{
			GameOver();
		}
	}//Update
	
	public void GameOver ()
	{
		if(scoreKeeper)
		{
			scoreKeeper.AddScore();
		}
		Time.timeScale = 1.0f;
		Application.LoadLevel(MenuLevel);
	}//GameOver
}//GameManager
