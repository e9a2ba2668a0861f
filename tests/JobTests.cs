/*
 * The tests play the start's levels (0 with the logo, 1 with the menus, 2 with the game) through
 * Play.Begin, feed typed lines of waits, key presses, clicks and pad input through Play.Lines, and
 * then read back scene objects found by name: materials, text meshes, audio sources, stored
 * settings and the score file. Several checks rest on static state that outlives a test, such as
 * Time.timeScale, QualitySettings.vSyncCount, Player.Quitting and the GamePad motor speeds, so a
 * test sets what it reads. Tests run one at a time, because Play turns off xUnit's parallel runs.
 */
using UnityEngine;
using XInputDotNetPure;
using Xunit;
using static Play;

/// <summary>
/// One test for each thing the scripts do for a player, played through the start's levels.
/// </summary>
public class JobTests
{
	[Fact]
	public void LogoFadesInHoldsFadesOutAndTheBackingFadesOverTheMenu ()
	{
		Begin(0);
		// By 1.1 seconds the logo has faded fully in to opaque white; by 4.1 seconds the menu's
		// Play button exists while the backing is only part faded, and by 5.6 seconds the backing
		// is gone.
		Lines("wait 1.1");
		Assert.Equal(new Color(1, 1, 1, 1), Find<Renderer>("Logo").sharedMaterial.GetColor("_MainColor"));
		Lines("wait 3");
		Assert.NotNull(GameObject.Find("Play"));
		Assert.InRange(Find<Renderer>("Backing").sharedMaterial.GetColor("_MainColor").a, 0.01f, 0.99f);
		Lines("wait 1.5");
		Assert.Null(GameObject.Find("Backing"));
	}
	
	[Fact]
	public void KeysStepTheSelectionAndTheMouseSelects ()
	{
		Begin(1);
		// The motor speed is set to 1 first, so the zero read below shows that the menu level
		// stopped the pad's vibration.
		GamePad.LeftMotor = 1;
		Lines("wait 0.3", "press S", "wait 0.3");
		Assert.Equal(0, GamePad.LeftMotor);
		Assert.Equal("Options", Selected());
		// The selector moves beside Options at y -1, and only the selected button is scaled up to
		// 1.2.
		Assert.Equal(-1, GameObject.Find("Selector").transform.position.y);
		Assert.Equal(1.2f, GameObject.Find("Options").transform.localScale.x);
		Assert.Equal(1, GameObject.Find("Play").transform.localScale.x);
		// With time scale 0 the stub's deltaTime is 0, so the step to Scores shows that the menu
		// still takes keys while game time is stopped.
		Time.timeScale = 0;
		Lines("wait 0.3", "press S");
		Assert.Equal("Scores", Selected());
		Lines("click Quit");
		Assert.Equal("Quit", Selected());
	}
	
	[Fact]
	public void ActivatingAButtonCallsItsMessagesPlaysItsSoundAndOpensItsMenu ()
	{
		Begin(1);
		// Return on Options hides the main menu and selects MusicBar, the first control of the
		// options menu.
		Lines("wait 0.3", "press S", "wait 0.3", "press Return");
		Assert.Null(GameObject.Find("Play"));
		Assert.Equal("MusicBar", Selected());
		Lines("click Back");
		Assert.Equal("Play", Selected());
		// The Back button returns selection to Play, and the Options button's Click sound is still
		// playing.
		Assert.True(Find<AudioSource>("Options").clip.name == "Click" && Find<AudioSource>("Options").isPlaying);
	}
	
	[Fact]
	public void LeftAndRightChangeTheSelectedOption ()
	{
		Begin(1);
		Lines("wait 0.3", "press S", "wait 0.3", "press Return", "wait 0.3", "press D", "wait 0.3");
		// The settings file stores music at 0.8, which is section 8; D raises it one section to 9,
		// and the fill's mask offset is half the value: 0.5 × 0.9 = 0.45.
		Assert.Equal(9, Find<ValueBar>("MusicBar").GetCurrentSection());
		Assert.Equal(0.45f, Find<Renderer>("MusicBarFill").sharedMaterial.GetTextureOffset("_Mask").x, 3);
		// Three steps down reach VSync, which the settings file turned on, and D switches it to
		// Off.
		Lines("press S", "wait 0.3", "press S", "wait 0.3", "press S", "wait 0.3", "press D", "wait 0.3");
		Assert.Equal("Off", Find<TextMesh>("VSync").text);
	}
	
	[Fact]
	public void ActivatingAMapperStoresTheNextKeyAndHoldsTheMenuOff ()
	{
		Begin(1);
		// While LeftKey's mapper waits, the S press is stored as the Left binding instead of
		// moving the selection, so LeftKey stays selected.
		Lines("wait 0.3", "press S", "wait 0.3", "press Return", "wait 0.3", "click LeftKey", "wait 0.3", "press S", "wait 0.3");
		Assert.Equal(KeyCode.S, Find<InputStorage>("InputManager").GetInput("Left"));
		Assert.Equal("S", Find<TextMesh>("LeftKey").text);
		Assert.Equal("LeftKey", Selected());
		// With the mapping done, S steps the menu again.
		Lines("press S", "wait 0.3");
		Assert.Equal("RightKey", Selected());
		Lines("click Fire1Key", "wait 0.3", "press K", "wait 0.3");
		Assert.Equal("K", Find<TextMesh>("Fire1Key").text);
	}
	
	[Fact]
	public void SettingsFileSetsVolumesBindingsResolutionAndVSync ()
	{
		// vSyncCount is static, so it is zeroed first to show that the value 1 comes from the
		// settings file.
		QualitySettings.vSyncCount = 0;
		Begin(1);
		InputStorage storage = Find<InputStorage>("InputManager");
		Assert.Equal(0.8f, storage.MusicVol);
		Assert.Equal(KeyCode.Escape, storage.GetInput("Pause"));
		Assert.Equal(960, Screen.currentResolution.width);
		Assert.Equal(540, Screen.currentResolution.height);
		Assert.Equal(1, QualitySettings.vSyncCount);
	}
	
	[Fact]
	public void OpeningOptionsReloadsTheStoredSettings ()
	{
		Begin(1);
		InputStorage storage = Find<InputStorage>("InputManager");
		// The stored settings are changed after the level has started; opening Options reads them
		// back, so the bar offset is 0.5 × 0.3 = 0.15 and the joypad check is hidden.
		storage.MusicVol = 0.3f;
		storage.vSync = 0;
		storage.SetInput("Left", "J");
		Lines("wait 0.3", "press S", "wait 0.3", "press Return", "wait 0.1");
		Assert.Equal(0.15f, Find<Renderer>("MusicBarFill").sharedMaterial.GetTextureOffset("_Mask").x, 3);
		Assert.Equal("Off", Find<TextMesh>("VSync").text);
		Assert.False(Find<Renderer>("JoypadCheck").enabled);
		Assert.Equal("J", Find<TextMesh>("LeftKey").text);
	}
	
	[Fact]
	public void MenuMusicFollowsTheMusicBarAndEndsWithTheGameLevel ()
	{
		Begin(1);
		Lines("wait 0.3");
		GameObject music = GameObject.Find("MenuMusic");
		// The menu music plays at half the music volume: 0.5 × 0.8 = 0.4, and one A press lowers
		// the volume to 0.7, giving 0.35.
		Assert.Equal(0.4f, music.GetComponent<AudioSource>().volume, 3);
		Lines("press S", "wait 0.3", "press Return", "wait 0.3", "press A", "wait 0.1");
		Assert.Equal(0.35f, music.GetComponent<AudioSource>().volume, 3);
		Application.LoadLevel(1);
		Lines("wait 0.1");
		// Reloading the menu level keeps the same music object; the game level destroys it, and a
		// destroyed Unity object converts to false.
		Assert.Same(music, GameObject.Find("MenuMusic"));
		Application.LoadLevel(2);
		Lines("wait 0.1");
		Assert.False(music);
	}
	
	[Fact]
	public void PauseStopsTimeAndShowsTheBoundKeysAndQuitEndsTheGame ()
	{
		Begin(2);
		// Q quits only from the pause menu, so the game's _Manager is still there.
		Lines("wait 0.1", "press Q");
		Assert.NotNull(GameObject.Find("_Manager"));
		Lines("press Escape");
		Assert.True(Time.timeScale < 0.001f);
		Assert.True(Find<Renderer>("PauseMenu").enabled);
		// While paused, time is all but stopped and the fader card sits at half opacity; the
		// instructions name the keyboard keys.
		Assert.Equal(0.5f, Find<Renderer>("FaderCard").sharedMaterial.GetColor("_MainColor").a);
		Assert.Equal("Press Escape to continue", Find<TextMesh>("InstructA").text);
		Assert.Equal("or Q to quit.", Find<TextMesh>("InstructB").text);
		Lines("press Escape");
		Assert.Equal(1, Time.timeScale);
		// Q from the pause menu returns to the main menu and puts time back to normal speed.
		Lines("press Escape", "press Q");
		Assert.NotNull(GameObject.Find("Play"));
		Assert.Equal(1, Time.timeScale);
	}
	
	[Fact]
	public void TimeBarDrainsEachFrameAndShowsItsHighlightOnlyWhenFull ()
	{
		Begin(2);
		Lines("wait 1");
		ProgressBar bar = Find<ProgressBar>("TimeBar");
		// The bar drains 0.002 each frame, and the stub runs 60 frames a second, so after 1 second
		// it reads 1 − 0.12 = 0.88.
		Assert.Equal(1 - 0.002f * 60, bar.GetPercent(), 3);
		Assert.False(Find<Renderer>("TimeBarFull").enabled);
		Assert.Equal(0.5f * bar.GetPercent(), Find<Renderer>("TimeBar").sharedMaterial.GetTextureOffset("_Mask").x, 4);
		// A fill rate of 0.01 refills the bar within the 30 frames of the next half second, and
		// the highlight then shows.
		bar.AutoFillRate = 0.01f;
		Lines("wait 0.5");
		Assert.True(Find<Renderer>("TimeBarFull").enabled);
	}
	
	[Fact]
	public void LifeBarMovesItsMarkerColoursTheBarAndEndsTheGameAtZero ()
	{
		Begin(2);
		Lines("wait 0.1");
		LifeBar lifeBar = Find<LifeBar>("LifeBar");
		// A negative gain takes time away, and the bar and the clock both turn yellow.
		lifeBar.GainTime(-0.3f);
		Assert.Equal(new Color(1, 1, 0, 1), Find<Renderer>("TimeBar").sharedMaterial.GetColor("_MainColor"));
		Assert.Equal(new Color(1, 1, 0, 1), Find<Renderer>("Clock").sharedMaterial.GetColor("_MainColor"));
		Lines("wait 0.1");
		// The marker's x position is 5 times the bar's percentage.
		Assert.Equal(5 * Find<ProgressBar>("TimeBar").GetPercent(), GameObject.Find("Marker").transform.position.x, 4);
		lifeBar.LoseTime(1);
		Lines("wait 0.1");
		Assert.NotNull(GameObject.Find("Play"));
	}
	
	[Fact]
	public void GameOverEntersTheScoreAndScoresShowsIt ()
	{
		Begin(2);
		// The score table starts with one entry, OLD at level 3.
		System.IO.File.WriteAllText(Folder+"/playerData/HighScores.hs", "OLD,3,0,0");
		Lines("wait 0.1");
		Find<LifeBar>("LifeBar").LoseTime(1);
		Lines("wait 0.3", "press S", "wait 0.3", "press S", "wait 0.3", "press Return", "wait 0.1");
		Assert.Equal(new[] { "OLD,3,0,0", "PLAYER,1,0,0" }, Scores());
		// The table text shows each entry as its name and level on a line of its own.
		Assert.Equal("OLD 3\nPLAYER 1\n", Find<TextMesh>("Table").text);
	}
	
	[Fact]
	public void PlayLoadsTheGameLevelAtNormalTime ()
	{
		Begin(1);
		Time.timeScale = 0.5f;
		// Play is activated at half speed, and the game level starts at normal speed.
		Lines("wait 0.3", "press Return");
		Assert.NotNull(GameObject.Find("_Manager"));
		Assert.Equal(1, Time.timeScale);
	}
	
	[Fact]
	public void QuitItemAndAltF4Quit ()
	{
		Begin(1);
		// W from Play wraps round to Quit.
		Lines("wait 0.3", "press W", "wait 0.3", "press Return");
		Assert.True(Player.Quitting);
		Begin(1);
		Lines("hold LeftAlt", "press F4");
		Assert.True(Player.Quitting);
	}
}
