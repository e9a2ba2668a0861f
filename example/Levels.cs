/*
 * Builds the game's three levels as callbacks that Player runs while it loads a level: a logo
 * screen, a menu with main, options and scores pages, and the game scene. Shown, Fader, Item and
 * Bar make the repeated pieces. Player wakes the components only after the whole builder has
 * returned, so every field set here is in place when Awake runs. The menu and game levels each
 * call InputManager to create the tagged input object that their scripts look up.
 */
using UnityEngine;

/// <summary>
/// The game's three levels, built in code the way its scenes hold them. The art is blank:
/// renderers with colours only.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Clear has zero alpha, so an object given it stays unseen until a ColorFader changes its
	/// colour.
	/// </summary>
	static Color Clear = new Color(0, 0, 0, 0);
	static Color White = new Color(1, 1, 1, 1);
	static Color Black = new Color(0, 0, 0, 1);
	static Color Red = new Color(1, 0, 0, 1);
	static Color Yellow = new Color(1, 1, 0, 1);
	static Color Green = new Color(0, 1, 0, 1);
	/// <summary>
	/// Bindings and Keys are read in parallel by index, so entry i of each belongs together and
	/// both need the same length; the options menu sizes itself from Bindings.Length, 7 here.
	/// </summary>
	static string[] Bindings = { "Forward", "Back", "Left", "Right", "Fire1", "Pause", "Quit" };
	static string[] Keys = { "W", "S", "A", "D", "Return", "Escape", "Q" };
	
	public static void Register ()
	{
		// GameManager.MenuLevel defaults to 1, and the Play button loads 2, so these indices must
		// stay as they are.
		Player.AddLevel(0, "Logo", Logo);
		Player.AddLevel(1, "Menu", Menu);
		Player.AddLevel(2, "Game", Game);
	}//Register
	
	/// <summary>
	/// Puts a coloured renderer at (x, y, 0); with a parent, the object is removed whenever that
	/// parent is.
	/// </summary>
	static GameObject Shown (string name, float x, float y, Color color, GameObject parent = null)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y, 0);
		obj.AddComponent<Renderer>().sharedMaterial.SetColor("_MainColor", color);
		if(parent)
		{
			obj.transform.parent = parent.transform;
		}
		return obj;
	}//Shown
	
	/// <summary>
	/// Only records the two colours, with FadeTime left at its default; the screen changes only
	/// when one of the fader's Set or Fade methods runs.
	/// </summary>
	static ColorFader Fader (GameObject obj, Color baseColor, Color fadedColor)
	{
		ColorFader fader = obj.AddComponent<ColorFader>();
		fader.BaseColor = baseColor;
		fader.FadedColor = fadedColor;
		return fader;
	}//Fader
	
	static void Logo ()
	{
		LogoScreen screen = new GameObject("LogoScreen").AddComponent<LogoScreen>();
		// The logo starts invisible with White as its faded colour, while the black backing in
		// front of it has Clear as its faded colour and is removed by AutoDestroy after 1.5
		// seconds.
		screen.Logo = Shown("Logo", 0, 0, Clear);
		Fader(screen.Logo, Clear, White);
		screen.Backing = Shown("Backing", 0, 0, Black);
		Fader(screen.Backing, Black, Clear);
		screen.Backing.AddComponent<AutoDestroy>().LifeTime = 1.5f;
	}//Logo
	
	static void InputManager ()
	{
		GameObject obj = new GameObject("InputManager");
		// GameManager and ValueBar find this object by its tag and read its InputStorage.
		obj.tag = "InputManager";
		InputStorage storage = obj.AddComponent<InputStorage>();
		storage.BaseRes = new Vector2(1920, 1080);
		storage.Inputs = new InputContainer[Bindings.Length];
		for(int i = 0; i < Bindings.Length; i++)
		{
			storage.Inputs[i] = new InputContainer { Name = Bindings[i], key = Keys[i] };
		}
		obj.AddComponent<SettingsLoader>();
	}//InputManager
	
	static GameObject Item (GameObject manager, string name, float y, string linkedMenu, string messageCall)
	{
		GameObject item = Shown(name, 0, y, White);
		// Mouse messages reach only an object with an enabled Collider, so without one the item
		// could not be hovered or clicked.
		item.AddComponent<Collider>();
		item.AddComponent<AudioSource>();
		MenuButton button = item.AddComponent<MenuButton>();
		button.Manager = manager;
		button.SelectorLoc = item.transform;
		button.LinkedMenu = linkedMenu;
		button.HoverScale = new Vector3(1.2f, 1.2f, 1);
		button.ClickScale = new Vector3(0.9f, 0.9f, 1);
		button.ClickSound = new AudioClip("Click");
		if(messageCall != null)
		{
			button.SendMessageOnExecute = true;
			button.MessageCall = messageCall;
		}
		return item;
	}//Item
	
	static GameObject Bar (GameObject manager, string name, string valueName, float y)
	{
		// The bar is made first, so that its Start runs before the ValueBar's.
		GameObject fill = Shown(name+"Fill", 1, y, White);
		fill.AddComponent<ProgressBar>();
		GameObject item = Shown(name, 0, y, White);
		fill.transform.parent = item.transform;
		ValueBar bar = item.AddComponent<ValueBar>();
		bar.Manager = manager;
		bar.SelectorLoc = item.transform;
		bar.Bar = fill;
		// ValueName is the key that ValueBar.Awake uses to look up the stored value in
		// InputStorage; with no tagged input object, the bar starts full.
		bar.ValueName = valueName;
		return item;
	}//Bar
	
	static GameObject Menu (string name, params GameObject[] buttons)
	{
		GameObject obj = new GameObject(name);
		MenuBase menu = obj.AddComponent<MenuBase>();
		menu.MenuName = name;
		menu.Buttons = buttons;
		return obj;
	}//Menu
	
	static void Menu ()
	{
		InputManager();
		GameObject manager = new GameObject("MenuManager");
		MenuManager menuManager = manager.AddComponent<MenuManager>();
		menuManager.Selector = Shown("Selector", 0, 0, Yellow);
		menuManager.MenuMusicPrefab = new GameObject("MenuMusic");
		// Because the object is inactive, Load skips it when waking the level's components, so its
		// AudioSource does not start the song and MenuMusic gets no Awake.
		menuManager.MenuMusicPrefab.SetActive(false);
		AudioSource song = menuManager.MenuMusicPrefab.AddComponent<AudioSource>();
		song.clip = new AudioClip("MenuSong");
		song.volume = 0.5f;
		menuManager.MenuMusicPrefab.AddComponent<MenuMusic>().VolumeBarName = "MusicBar";
		
		GameObject play = Item(manager, "Play", 0, "[BLANK]", "LoadScene");
		play.AddComponent<LoadSceneBtn>().LevelToLoad = 2;
		GameObject options = Item(manager, "Options", -1, "Options", "Reload");
		ReloadInputDisplays reload = options.AddComponent<ReloadInputDisplays>();
		GameObject scores = Item(manager, "Scores", -2, "Scores", "Reload");
		GameObject quit = Item(manager, "Quit", -3, "[BLANK]", "Quit");
		quit.AddComponent<QuitBtn>();
		
		reload.MusicBar = Bar(manager, "MusicBar", "Music", 0);
		reload.AmbientBar = Bar(manager, "AmbientBar", "Ambient", -1);
		reload.ResBar = Bar(manager, "ResBar", "Resolution", -2);
		reload.vSyncContext = Shown("VSync", 0, -3, White);
		ContextField vSync = reload.vSyncContext.AddComponent<ContextField>();
		vSync.Manager = manager;
		vSync.SelectorLoc = reload.vSyncContext.transform;
		vSync.Contexts = new string[] { "Off", "On" };
		vSync.Display = reload.vSyncContext.AddComponent<TextMesh>();
		reload.MappersToReload = new GameObject[Bindings.Length];
		for(int i = 0; i < Bindings.Length; i++)
		{
			// Mapper rows go down from y = -4: the first binding sits at -4 and the seventh at
			// -10, which leaves -11 for Back.
			reload.MappersToReload[i] = Item(manager, Bindings[i]+"Key", -4 - i, "[BLANK]", null);
			InputMapper mapper = reload.MappersToReload[i].AddComponent<InputMapper>();
			mapper.Name = Bindings[i];
			mapper.Manager = manager;
			mapper.Display = reload.MappersToReload[i].AddComponent<TextMesh>();
		}
		// Four settings, seven mappers and Back make 12 = Bindings.Length + 5; CopyTo fills slots
		// 4 to 10.
		GameObject[] optionItems = new GameObject[Bindings.Length + 5];
		optionItems[0] = reload.MusicBar;
		optionItems[1] = reload.AmbientBar;
		optionItems[2] = reload.ResBar;
		optionItems[3] = reload.vSyncContext;
		reload.MappersToReload.CopyTo(optionItems, 4);
		optionItems[Bindings.Length + 4] = Item(manager, "Back", -11, "Main", null);
		GameObject optionsMenu = Menu("Options", optionItems);
		// The joypad check box sits beside VSync at (2, -3) as a child of the options menu, but it
		// is not one of the menu's buttons.
		reload.UseJoypad = Shown("Joypad", 2, -3, White, optionsMenu);
		reload.UseJoypad.AddComponent<CheckBox>().Check = Shown("JoypadCheck", 2, -3, Black, reload.UseJoypad);
		
		GameObject scoresMenu = Menu("Scores", Item(manager, "Back", -1, "Main", null));
		GameObject table = Shown("Table", 0, 0, White, scoresMenu);
		// With Display set, every read or new score rewrites this TextMesh; the Scores button's
		// ReloadHighScores is given the table object.
		table.AddComponent<HighScoreManager>().Display = table.AddComponent<TextMesh>();
		scores.AddComponent<ReloadHighScores>().HSMangerObj = table;
		
		menuManager.StartingMenu = Menu("Main", play, options, scores, quit);
		menuManager.Menus = new GameObject[] { menuManager.StartingMenu, optionsMenu, scoresMenu };
	}//Menu
	
	static void Game ()
	{
		InputManager();
		GameObject table = new GameObject("HighScores");
		// This table has no Display, so it reads and writes the score file without showing
		// anything.
		table.AddComponent<HighScoreManager>();
		ScoreKeeper keeper = new GameObject("ScoreKeeper").AddComponent<ScoreKeeper>();
		keeper.HSManagers = new GameObject[] { table };
		keeper.SCORE.Name = "PLAYER";
		keeper.SCORE.Level = 1;
		
		PauseMenu pause = Shown("PauseMenu", 0, 0, White).AddComponent<PauseMenu>();
		pause.FaderCard = Shown("FaderCard", 0, 0, Clear);
		// The card starts clear and has half-transparent black as its faded colour.
		Fader(pause.FaderCard, Clear, new Color(0, 0, 0, 0.5f));
		pause.InstructA = Shown("InstructA", 0, 1, White, pause.gameObject).AddComponent<TextMesh>();
		pause.InstructB = Shown("InstructB", 0, 0, White, pause.gameObject).AddComponent<TextMesh>();
		
		GameManager game = new GameObject("_Manager").AddComponent<GameManager>();
		// GameManager.Start takes PauseMenu and ScoreKeeper from these objects, and its Update
		// relies on the PauseMenu found there.
		game.PauseMenuObj = pause.gameObject;
		game.ScoreKeeperObj = keeper.gameObject;
		
		ProgressBar timeBar = Shown("TimeBar", 0, 4, Green).AddComponent<ProgressBar>();
		timeBar.AutoFill = true;
		timeBar.AutoFillRate = -0.002f;
		timeBar.BarFullHighlight = Shown("TimeBarFull", 0, 4, White);
		LifeBar lifeBar = new GameObject("LifeBar").AddComponent<LifeBar>();
		lifeBar.Bar = timeBar.gameObject;
		lifeBar.PercPos = Shown("Marker", 0, 4, White).transform;
		lifeBar.Icon = Shown("Clock", -1, 4, White);
		lifeBar.WarningColors = new Color[] { Red, Yellow, Green };
		lifeBar.MoveDirection = new Vector3(1, 0, 0);
		lifeBar.MaxDist = 5;
	}//Game
}//Levels
