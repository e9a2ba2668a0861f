/*
 * Binds one named game action to a key or mouse button the player picks. On wake it finds the
 * InputStorage tagged InputManager and shows the binding stored for Name, or DefaultInput when
 * there is no storage. A click starts listening: it disables this object's collider and MenuButton
 * and tells MenuManager. The next key or mouse release seen in OnGUI ends listening, restores
 * both, stores the new binding and updates the text.
 */
using UnityEngine;

public class InputMapper : MonoBehaviour {

	public string Name = "[NEW INPUT]";
	public GameObject Manager;
	public KeyCode DefaultInput = KeyCode.Mouse0;
	public TextMesh Display;
	bool Listening;
	string currentInput;
	InputStorage manager;
	MenuManager mManager;

	void Awake ()
	{
		if(GameObject.FindGameObjectWithTag("InputManager"))
		{
			manager = GameObject.FindGameObjectWithTag("InputManager").GetComponent<InputStorage>();
		}
		if(Manager)
		{
			mManager = Manager.GetComponent<MenuManager>();
		}
		if(manager)
		{
			// OverrideSet only shows the binding, so loading it at wake never writes back to
			// storage.
			OverrideSet(manager.GetInput(Name));
		}
		else
		{
			OverrideSet(DefaultInput);
		}
	}

	void OnGUI()
	{
		if(Listening && Event.current.type == EventType.KeyUp)
		{
			Listening = false;
			if(gameObject.GetComponent<MenuButton>())
			{
				gameObject.GetComponent<MenuButton>().enabled = true;
			}
			collider.enabled = true;
			SetCurrent(Event.current.keyCode);
			if(mManager)
			{
				mManager.SetIsListening(false);
			}
		}
		// Mouse releases are stored as Mouse plus the button index, so button 1 becomes Mouse1.
		// That is the same text KeyCode.Mouse1 prints, so GetInput can parse it back.
		if(Listening && Event.current.type == EventType.MouseUp)
		{
			Listening = false;
			if(gameObject.GetComponent<MenuButton>())
			{
				gameObject.GetComponent<MenuButton>().enabled = true;
			}
			collider.enabled = true;
			MouseInput(Event.current.button);
			if(mManager)
			{
				mManager.SetIsListening(false);
			}
		}
	}

	public string GetCurrent()
	{
		return currentInput;
	}

	public void OverrideSet(KeyCode newInput)
	{
		currentInput = newInput.ToString();
		if(Display)
		{
			Display.text = currentInput;
		}
	}

	public void SetCurrent(KeyCode newInput)
	{
		currentInput = newInput.ToString();
		Debug.Log("New button input detected for "+Name+";  "+currentInput);
		if(Display)
		{
			Display.text = currentInput;
		}
		if(manager)
		{
			manager.SetInput(Name, currentInput);
		}
		else
		{
			Debug.LogWarning("No input manager found...");
		}
	}

	public void MouseInput(int btn)
	{
		currentInput = "Mouse"+btn;
		Debug.Log("New mouse input detected for "+Name+";  "+currentInput);
		if(Display)
		{
			Display.text = currentInput;
		}
		if(manager)
		{
			manager.SetInput(Name, currentInput);
		}
		else
		{
			Debug.LogWarning("No input manager found...");
		}
	}

	void OnMouseUp()
	{
		ExFunction();
	}

	public void ExFunction()
	{
		// The guard keeps a second call from re-running setup while already waiting for input.
		if(!Listening)
		{
			Listening = true;
			if(mManager)
			{
				mManager.SetIsListening(true);
			}
			if(Display)
			{
				Display.text = "[AWAITING INPUT]";
			}
			Debug.Log("[AWAITING INPUT]");
			collider.enabled = false;
			if(gameObject.GetComponent<MenuButton>())
			{
				gameObject.GetComponent<MenuButton>().enabled = false;
			}
		}
	}
}
