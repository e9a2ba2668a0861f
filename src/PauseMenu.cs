/*
 * Shows or hides a pause overlay and nearly freezes game time. Pause sets timeScale to a tiny
 * positive value, fades the FaderCard, and enables the renderers of this object and its direct
 * children. Unpause restores timeScale 1 and reverses both steps. Start fills the instruction text
 * with InputStorage's key names when the keyboard is in use, shows gamepad labels otherwise, and
 * ends unpaused.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	public GameObject FaderCard;
	public TextMesh InstructA;
	public TextMesh InstructB;
	private bool Paused;
	private ColorFader fader;
	InputStorage InputManager;
	
	void Start ()
	{
		if(GameObject.FindGameObjectWithTag("InputManager"))
		{
			InputManager = GameObject.FindGameObjectWithTag("InputManager").GetComponent<InputStorage>();
		}
		if(FaderCard)
		{
			fader = FaderCard.GetComponent<ColorFader>();
		}
		
		if(InputManager && !InputManager.UseingJoypad)
		{
			InstructA.text = "Press "+InputManager.GetInput("Pause")+" to continue";
			InstructB.text = "or "+InputManager.GetInput("Quit")+" to quit.";
		}
		else
		{
			InstructA.text = "Press Start to continue";
			InstructB.text = "or Back to quit.";
		}
		// Starting through Unpause sets timeScale to 1 and hides the overlay. FaderCard must be
		// assigned, since fader is used without a check.
		Unpause();
	}//Start
	
	public void Toggle()
	{
		if(Paused)
		{
			Unpause();
		}
		else
		{
			Pause();
		}
	}//Toggle
	
	public void Pause()
	{
		Debug.Log("******PAUSED******");
		Paused = true;
		// Time nearly stops; MenuManager counts its repeat delay in real time.
		Time.timeScale = 0.0000000001f;
		fader.SetToFaded();
		
		// Only direct children are toggled; deeper descendants keep their state.
		for(int i = 0;i < transform.childCount;i++)
		{
			transform.GetChild(i).renderer.enabled = true;
		}
		renderer.enabled = true;
	}//Pause
	
	public void Unpause()
	{
		Debug.Log("*****UNPAUSED*****");
		Paused = false;
		Time.timeScale = 1f;
		fader.SetToBase();
		for(int i = 0;i < transform.childCount;i++)
		{
			transform.GetChild(i).renderer.enabled = false;
		}
		renderer.enabled = false;
	}//Unpause
	
	public bool isPaused()
	{
		return Paused;
	}//isPaused
}//PauseMenu
