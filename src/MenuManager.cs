/*
 * Drives keyboard, mouse and gamepad navigation through a set of MenuBase screens, showing one at
 * a time. Start finds the optional InputStorage, finds or spawns the menu music, and caches each
 * menu's MenuBase. It then hides everything and, if StartShown, opens the starting menu. Each
 * Update reads bindings from InputStorage when one exists, or fixed WASD, Mouse0 and the
 * Vertical/Horizontal axes when not. It then moves the selection through the current menu's
 * Buttons array, or adjusts the selected ValueBar or ContextField. SetSelected records which kind
 * of element is selected, and navigation and clicks branch on that.
 */
using UnityEngine;
using XInputDotNetPure;

public class MenuManager : MonoBehaviour
{
	/// <summary>
	/// Menu objects, each expected to carry a MenuBase. Start copies their components into menus in
	/// the same order, and GoToMenu and ClearAll work only on that copy.
	/// </summary>
	public GameObject[] Menus;
	MenuBase[] menus;
	/// <summary>
	/// Seconds of real time since the last repeated step, compared against InputRepeatTime to pace
	/// held directions.
	/// </summary>
	float InputTimer;
	float InputRepeatTime = 0.2f;
	
	public GameObject StartingMenu;
	
	MenuBase currentMenu;
	
	public GameObject Selector;
	
	/// <summary>
	/// GameObject of the selected element of any kind. The typed references below hold at most one
	/// non-null value, matching the isValueBar/isContextField flags.
	/// </summary>
	public GameObject CurrentButton;
	private MenuButton currentButton;
	private ValueBar currentValueBar;
	private ContextField currentContextField;
    public bool StartShown = true;
	
	bool isValueBar = false;
	bool isContextField = false;
	bool joyVertAtRest = true;
	bool joyHoroAtRest = true;
	/// <summary>
	/// Set false by ClearAll. Update then ignores navigation and GetCurrentMenu returns null until
	/// a GoToMenu call succeeds.
	/// </summary>
	bool ENABLED = true;
	
	/// <summary>
	/// listening blocks all menu input. stopListening defers clearing it to the end of an Update.
	/// </summary>
	bool stopListening;
	bool listening;
	
	InputStorage inputManager;
	public GameObject MenuMusicPrefab;
	public GameObject MenuMusic;
	
	void Start ()
	{
		if(GameObject.FindGameObjectWithTag("InputManager"))
		{
			inputManager = GameObject.FindGameObjectWithTag("InputManager").GetComponent<InputStorage>();
		}
		
		// An existing object named MenuMusic is reused, so the music object kept across scene
		// loads is not duplicated. Otherwise the prefab is spawned if one is assigned.
		if(GameObject.Find("MenuMusic"))
		{
			MenuMusic = GameObject.Find("MenuMusic");
		}
		else
		if(MenuMusicPrefab)
		{
			MenuMusic = Instantiate(MenuMusicPrefab , Vector3.zero , Quaternion.identity) as GameObject;
		}
		
		if(MenuMusic)
		{
			MenuMusic.GetComponent<MenuMusic>().SetUp();
		}
		
		menus = new MenuBase[Menus.Length];
		
		for(int i = 0;i < Menus.Length;i++)
		{
			menus[i] = Menus[i].GetComponent<MenuBase>();
		}
		
		// currentMenu must be set before GoToMainMenu, because GoToMenu calls Hide on it before
		// switching.
		if(StartingMenu)
		{
			currentMenu = StartingMenu.GetComponent<MenuBase>();
		}
		
		// Hides every menu and sets ENABLED false, so with StartShown off the manager ignores
		// input until something calls GoToMenu.
		ClearAll();
		if(StartShown)
		{
			GoToMainMenu();
			if(CurrentButton)
			{
				CurrentButton.GetComponent<MenuButton>().Select();
			}
		}
		
		// Stops any rumble on the first gamepad.
		GamePad.SetVibration(PlayerIndex.One , 0 , 0);
	}//Start
	
	void Update ()
	{
		// Real time keeps the repeat delay going while the game is paused with a tiny or zero
		// timeScale.
		InputTimer += Time.unscaledDeltaTime;
		
		// A held direction is read only once InputRepeatTime has passed, so a held key or stick
		// steps about five items a second at 0.2s; releases and Fire1 are read every frame.
		bool repeatReady = InputTimer >= InputRepeatTime;
		if(!listening && ENABLED)
		{
			//	Vertical juff
			if(repeatReady && (inputManager && ((Input.GetKey(inputManager.GetInput("Back")) || (inputManager.UseingJoypad && Input.GetAxis("Vertical") < 0)))
			|| (!inputManager && (Input.GetKey(KeyCode.S) || Input.GetAxis("Vertical") < 0))))
			{
				NextButton();
				InputTimer = 0;
			}
			if(repeatReady && (inputManager && ((Input.GetKey(inputManager.GetInput("Forward")) || (inputManager.UseingJoypad && Input.GetAxis("Vertical") > 0)))
			|| (!inputManager && (Input.GetKey(KeyCode.W) || Input.GetAxis("Vertical") > 0))))
			{
				PreviousButton();
				InputTimer = 0;
			}
			// Releasing the key, or the stick coming back to zero after being off centre
			// (joyVertAtRest false), sets the timer to InputRepeatTime. The next press then steps
			// at once instead of waiting out the delay.
			if(inputManager && ((Input.GetKeyUp(inputManager.GetInput("Back")) || (inputManager.UseingJoypad && Input.GetAxis("Vertical") == 0 && !joyVertAtRest)))
			|| (!inputManager && (Input.GetKeyUp(KeyCode.S) || Input.GetAxis("Vertical") == 0 && !joyVertAtRest)))
			{
				InputTimer = InputRepeatTime;
			}
			if(inputManager && ((Input.GetKeyUp(inputManager.GetInput("Forward")) || (inputManager.UseingJoypad && Input.GetAxis("Vertical") == 0 && !joyVertAtRest)))
			|| (!inputManager && (Input.GetKeyUp(KeyCode.W) || Input.GetAxis("Vertical") == 0 && !joyVertAtRest)))
			{
				InputTimer = InputRepeatTime;
			}
			// Recorded after the release checks, so those checks compare against the previous
			// frame's axis state.
			joyVertAtRest = Input.GetAxis("Vertical") == 0;
			
			
			// Plain buttons take Fire1, while a ValueBar or ContextField takes left and right
			// instead.
			if(!isValueBar && !isContextField && currentButton)
			{
				//Click!
				if(inputManager && ((Input.GetKeyUp(inputManager.GetInput("Fire1")) || (inputManager.UseingJoypad && Input.GetButtonUp("Fire1")))) || 
					(!inputManager && (Input.GetKeyUp(KeyCode.Mouse0) || Input.GetButtonUp("Fire1"))))
				{
					// Release runs the button's function through TripSelectedButton. A press,
					// handled below, only calls Click.
					TripSelectedButton();
				}
				
				if(inputManager && ((Input.GetKeyDown(inputManager.GetInput("Fire1")) || (inputManager.UseingJoypad && Input.GetButtonDown("Fire1")))) || 
					(!inputManager && (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetButtonDown("Fire1"))))
				{
					if(currentButton)
					{
						currentButton.Click();
					}
				}
			}
			else
			if(isContextField && currentContextField || isValueBar && currentValueBar)
			{
				//Horo juffs
				if(repeatReady && (inputManager && ((Input.GetKey(inputManager.GetInput("Right")) || (inputManager.UseingJoypad && Input.GetAxis("Horizontal") > 0)))
				|| (!inputManager && (Input.GetKey(KeyCode.D) || Input.GetAxis("Horizontal") > 0))))
				{
					if(isValueBar)
					{
						// Passes the current section plus one; no clamping is done here.
						currentValueBar.SetCurrentSection(currentValueBar.GetCurrentSection() + 1);
					}
					if(isContextField)
					{
						currentContextField.NextContext();
					}
					InputTimer = 0;
				}
				if(repeatReady && (inputManager && ((Input.GetKey(inputManager.GetInput("Left")) || (inputManager.UseingJoypad && Input.GetAxis("Horizontal") < 0)))
				|| (!inputManager && (Input.GetKey(KeyCode.A) || Input.GetAxis("Horizontal") < 0))))
				{
					if(isValueBar)
					{
						currentValueBar.SetCurrentSection(currentValueBar.GetCurrentSection() - 1);
					}
					if(isContextField)
					{
						currentContextField.PreviousContext();
					}
					InputTimer = 0;
				}
				if(inputManager && (Input.GetKeyUp(inputManager.GetInput("Right")))
				|| (!inputManager && (Input.GetKeyUp(KeyCode.D))))
				{
					// Releasing Right or Left makes the next horizontal press act immediately.
					InputTimer = InputRepeatTime;
				}
				if(inputManager && (Input.GetKeyUp(inputManager.GetInput("Left")))
				|| (!inputManager && (Input.GetKeyUp(KeyCode.A))))
				{
					InputTimer = InputRepeatTime;
				}
			}
			
			
		}
		else
		if(!joyHoroAtRest)
		{
			// While disabled or listening, the horizontal rest flag is put back to true.
			joyHoroAtRest = true;
		}
		
		if(stopListening)
		{
			// Cleared here rather than in SetIsListening, so at least one more Update after
			// SetIsListening(false) still skips input.
			listening = false;
	
			stopListening = false;
		}
	}//Update
	
	public void GoToMenu(string name)
	{
		// Zeroing the timer makes a still-held direction wait a full InputRepeatTime before moving
		// in the new menu.
		InputTimer = 0;
		
		bool gone = false;
		// Linear search by MenuName. The first match wins and ends the loop.
		for(int i = 0;i < menus.Length && !gone;i++)
		{
			if(menus[i].MenuName == name)
			{
				// The old menu is hidden before the reference moves, so currentMenu must not be
				// null here.
				currentMenu.Hide();
				gone = true;
				
				currentMenu = menus[i];
			}
		}
		if(gone)
		{
			currentMenu.Show();
			Debug.Log("Going to menu '"+name+"'");
			// Selects the first entry of Buttons through SendMessage, so it works whichever
			// element component that entry has. A menu with no entries leaves the selector in
			// whatever visibility it had.
			if(currentMenu.Buttons.Length > 0)
			{
				currentMenu.Buttons[0].SendMessage("Select");
				Selector.renderer.enabled = true;
			}
			// Enabled only on success; an unknown name leaves the menu, selection and ENABLED
			// unchanged.
			ENABLED = true;
		}
		else
		{
			Debug.LogWarning("Found no menu by name '"+name+"'");
		}
	}//GotoMenu
	
	public void GoToMainMenu()
	{
		// StartingMenu must be assigned and also listed in Menus, since GoToMenu searches only
		// menus.
		GoToMenu(StartingMenu.GetComponent<MenuBase>().MenuName);
	}//GotoMainMenu
	
	public MenuBase GetCurrentMenu ()
	{
		if(ENABLED == true)
		{
			return currentMenu;
		}
		else return null;
	}//GetCurrentMenu
	
	public void ClearAll()
	{
		Debug.Log("Clearing all menus...");
		for(int i = 0;i < menus.Length;i++)
		{
			menus[i].Hide();
		}
		
		Selector.renderer.enabled = false;
		
		ENABLED = false;
		
	}//ClearAll
	
	/// <summary>
	/// Checks for MenuButton, then ValueBar, then ContextField, and the first one found sets the
	/// mode. The other two typed references are nulled and the selector moves to that element's
	/// SelectorLoc. If none is present, only CurrentButton changes.
	/// </summary>
	public void SetSelected(GameObject selected)
	{
		CurrentButton = selected;
		
		if(selected.GetComponent<MenuButton>())
		{
			isValueBar = false;
			isContextField = false;
			currentValueBar = null;
			currentContextField = null;
			
			currentButton = CurrentButton.GetComponent<MenuButton>();
		
			Selector.transform.position = currentButton.SelectorLoc.position;
			
			Debug.Log("Button '"+selected.name+"' now selected.");
		}
		else
		if(selected.GetComponent<ValueBar>())
		{
			isValueBar = true;
			isContextField = false;
			currentButton = null;
			currentContextField = null;
			currentValueBar = CurrentButton.GetComponent<ValueBar>();
		
			Selector.transform.position = currentValueBar.SelectorLoc.position;
			
			Debug.Log("ValueBar '"+selected.name+"' now selected.");
		}
		else
		if(selected.GetComponent<ContextField>())
		{
			isValueBar = false;
			isContextField = true;
			currentButton = null;
			currentValueBar = null;
			currentContextField = selected.GetComponent<ContextField>();
		
			Selector.transform.position = currentContextField.SelectorLoc.position;
			
			Debug.Log("ContextField '"+selected.name+"' now selected.");
		}
	}//SetSelected
	
	/// <summary>
	/// Finds the selected element in currentMenu.Buttons and selects the entry after it, wrapping
	/// from the last to index 0. With 3 entries and the selection at index 2, index 0 is chosen.
	/// Only a plain MenuButton is unselected here; selecting the new entry is left to its own
	/// Select.
	/// </summary>
	public void NextButton()
	{
		bool done = false;
		
		if(!isValueBar && currentButton)
		{
			currentButton.UnSelect();
		}
		
		for(int i = 0;i < currentMenu.Buttons.Length && !done;i++)
		{
			// Matching is by GameObject name, so entries sharing a name all resolve to the first
			// of them.
			if(!isValueBar && !isContextField && currentButton.gameObject.name == currentMenu.Buttons[i].name || 
				(isValueBar && !isContextField && currentValueBar.gameObject.name == currentMenu.Buttons[i].name) ||
				(isContextField && !isValueBar && currentContextField.gameObject.name == currentMenu.Buttons[i].name))
			{
				done = true;
				if(i == currentMenu.Buttons.Length - 1)
				{
					if(currentMenu.Buttons[0].GetComponent<MenuButton>())
					{
						currentMenu.Buttons[0].GetComponent<MenuButton>().Select();
					}
					else
					if(currentMenu.Buttons[0].GetComponent<ValueBar>())
					{
						currentMenu.Buttons[0].GetComponent<ValueBar>().Select();
					}
					else
					if(currentMenu.Buttons[0].GetComponent<ContextField>())
					{
						currentMenu.Buttons[0].GetComponent<ContextField>().Select();
					}
				}
				else
				{
					if(currentMenu.Buttons[i + 1].GetComponent<MenuButton>())
					{
						currentMenu.Buttons[i + 1].GetComponent<MenuButton>().Select();
					}
					else
					if(currentMenu.Buttons[i + 1].GetComponent<ValueBar>())
					{
						currentMenu.Buttons[i + 1].GetComponent<ValueBar>().Select();
					}
					else
					if(currentMenu.Buttons[i + 1].GetComponent<ContextField>())
					{
						currentMenu.Buttons[i + 1].GetComponent<ContextField>().Select();
					}
					Debug.Log("Selected UI Element; "+currentMenu.Buttons[i + 1].name);
				}
			}
		}
	}//NextButton
	
	/// <summary>
	/// Mirrors NextButton but steps backwards, wrapping from index 0 to the last entry. With 3
	/// entries and the selection at index 0, index 2 is chosen.
	/// </summary>
	public void PreviousButton()
	{
		bool done = false;
		
		if(!isValueBar && !isContextField && currentButton)
		{
			currentButton.UnSelect();
		}
		
		for(int i = 0;i < currentMenu.Buttons.Length && !done;i++)
		{
			if((isValueBar && currentValueBar.gameObject.name == currentMenu.Buttons[i].name) || 
				isContextField && currentContextField.gameObject.name == currentMenu.Buttons[i].name ||
				(!isValueBar && !isContextField && currentButton.gameObject.name == currentMenu.Buttons[i].name))
			{
				done = true;
				if(i == 0)
				{
					if(currentMenu.Buttons[currentMenu.Buttons.Length - 1].GetComponent<MenuButton>())
					{
						currentMenu.Buttons[currentMenu.Buttons.Length - 1].GetComponent<MenuButton>().Select();
					}
					else
					if(currentMenu.Buttons[currentMenu.Buttons.Length - 1].GetComponent<ValueBar>())
					{
						currentMenu.Buttons[currentMenu.Buttons.Length - 1].GetComponent<ValueBar>().Select();
					}
					else
					if(currentMenu.Buttons[currentMenu.Buttons.Length - 1].GetComponent<ContextField>())
					{
						currentMenu.Buttons[currentMenu.Buttons.Length - 1].GetComponent<ContextField>().Select();
					}
				}
				else
				{
					if(currentMenu.Buttons[i - 1].GetComponent<MenuButton>())
					{
						currentMenu.Buttons[i - 1].GetComponent<MenuButton>().Select();
					}
					else
					if(currentMenu.Buttons[i - 1].GetComponent<ValueBar>())
					{
						currentMenu.Buttons[i - 1].GetComponent<ValueBar>().Select();
					}
					else
					if(currentMenu.Buttons[i - 1].GetComponent<ContextField>())
					{
						currentMenu.Buttons[i - 1].GetComponent<ContextField>().Select();
					}
					Debug.Log("Selected UI Element; "+currentMenu.Buttons[i - 1].name);
				}
			}
		}
	}//PreviousButton
	
	/// <summary>
	/// Requires currentButton; Update calls this only when a plain button is selected.
	/// </summary>
	public void TripSelectedButton()
	{
		currentButton.ExecuteFunction();
	}//TripSelectedButton
	
	/// <summary>
	/// true takes effect at once, while false is only queued and applied at the end of the next
	/// Update.
	/// </summary>
	public void SetIsListening(bool isListening)
	{
		if(isListening)
		{
			listening = isListening;
		}
		else
		{
			stopListening = true;
		}
	}//SetIsListening
}//MenuManager
