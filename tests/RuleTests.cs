/*
 * The tests push edge cases through the same levels and typed lines as the job tests: wrapping and
 * key repeat in the menu, pad input that counts only when the settings file turns the joypad on,
 * fallback key bindings, settings files with values missing or with no file at all, and the bounds
 * of the life bar, the value bar and the context field. One test works the high score table
 * directly, with a small size limit, a changed sort column and a run that adds its score twice.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// A settings file that sets only UseJoypad, so every other setting keeps its default.
	/// </summary>
	const string Joypad = "<PlayerSettings><UseJoypad>True</UseJoypad></PlayerSettings>";
	
	[Fact]
	public void MenuWrapsAtBothEndsAndWaitsOutTheRepeatDelay ()
	{
		Begin(1);
		Lines("wait 0.3", "press W");
		Assert.Equal("Quit", Selected());
		// Holding S steps the menu once at once and again only after more than 0.1 but no more
		// than 0.25 seconds.
		Lines("wait 0.3", "hold S");
		Assert.Equal("Play", Selected());
		Lines("wait 0.1");
		Assert.Equal("Play", Selected());
		Lines("wait 0.15");
		Assert.Equal("Options", Selected());
	}
	
	[Fact]
	public void PadStepsTheMenuOnlyWithUseJoypad ()
	{
		Begin(1);
		// With the joypad off, a pad pull down is ignored, so Play stays selected.
		Lines("wait 0.3", "pad Vertical -1", "pad Vertical 0");
		Assert.Equal("Play", Selected());
		Begin(1, Joypad);
		Lines("wait 0.3", "pad Vertical -1", "pad Vertical 0");
		Assert.Equal("Options", Selected());
	}
	
	[Fact]
	public void UnknownBindingFallsBackToTheFirstAndAWrongCountIsRefused ()
	{
		Begin(1);
		InputStorage storage = Find<InputStorage>("InputManager");
		// Jump has no binding, so the first binding, W, comes back; a list of one binding is
		// refused, so Forward keeps W.
		Assert.Equal(KeyCode.W, storage.GetInput("Jump"));
		storage.SetInputs(new InputContainer[] { new InputContainer { Name = "Forward", key = "K" } });
		Assert.Equal(KeyCode.W, storage.GetInput("Forward"));
	}
	
	[Fact]
	public void MissingSettingsKeepTheirDefaultsAndNoFileChangesNothing ()
	{
		Begin(1, "<PlayerSettings><MusicVolume>0.3</MusicVolume></PlayerSettings>");
		InputStorage storage = Find<InputStorage>("InputManager");
		Assert.Equal(0.3f, storage.MusicVol);
		Assert.Equal(KeyCode.S, storage.GetInput("Back"));
		Assert.Equal(1920, Screen.currentResolution.width);
		Assert.Equal(0, QualitySettings.vSyncCount);
		// With no settings file nothing is applied: the music volume stays at 1 and vSyncCount
		// keeps the 2 set here.
		QualitySettings.vSyncCount = 2;
		Begin(1, null);
		Assert.Equal(1, Find<InputStorage>("InputManager").MusicVol);
		Assert.Equal(1920, Screen.currentResolution.width);
		Assert.Equal(2, QualitySettings.vSyncCount);
	}
	
	[Fact]
	public void LifeBarColoursClampAtBothEndsAndNegativeLossGains ()
	{
		Begin(2);
		Lines("wait 0.1");
		LifeBar lifeBar = Find<LifeBar>("LifeBar");
		Material bar = Find<Renderer>("TimeBar").sharedMaterial;
		// Emptying the bar makes it pure red, and losing a negative amount refills it to 1, where
		// it is pure green.
		lifeBar.LoseTime(1);
		Assert.Equal(new Color(1, 0, 0, 1), bar.GetColor("_MainColor"));
		lifeBar.LoseTime(-1);
		Assert.Equal(1, Find<ProgressBar>("TimeBar").GetPercent());
		Assert.Equal(new Color(0, 1, 0, 1), bar.GetColor("_MainColor"));
	}
	
	[Fact]
	public void PadStartPausesAndPadBackQuitsWithUseJoypad ()
	{
		Begin(2, Joypad);
		// With the joypad on, the pause instructions name Start, and the pad's Back button quits
		// to the menu.
		Lines("wait 0.1", "padbutton Start");
		Assert.Equal("Press Start to continue", Find<TextMesh>("InstructA").text);
		Assert.True(Find<PauseMenu>("PauseMenu").isPaused());
		Lines("padbutton Back");
		Assert.NotNull(GameObject.Find("Play"));
	}
	
	[Fact]
	public void FullTableRanksTrimsAndTakesEachRunOnce ()
	{
		Begin(2);
		Lines("wait 0.1");
		HighScoreManager table = Find<HighScoreManager>("HighScores");
		table.MaxScores = 2;
		table.NewScore(new ScoreRaw { Name = "A", Level = 5 });
		table.NewScore(new ScoreRaw { Name = "B", Level = 9 });
		// With two slots filled by levels 5 and 9, a level of 4 is no high score, while C at 7
		// pushes out A.
		Assert.False(table.isHighScore(new ScoreRaw { Level = 4 }));
		table.NewScore(new ScoreRaw { Name = "C", Level = 7 });
		Assert.Equal(new[] { "B,9,0,0", "C,7,0,0" }, Scores());
		// Sorted by kills after a reread, one kill beats the zero kills stored so far.
		table.SortBy = "Kills";
		table.ReadScores();
		Assert.True(table.isHighScore(new ScoreRaw { Kills = 1 }));
		ScoreKeeper keeper = Find<ScoreKeeper>("ScoreKeeper");
		keeper.SCORE.Kills = 3;
		// The second AddScore of the same run adds nothing, so PLAYER with 3 kills ranks first and
		// C drops off the table of two.
		keeper.AddScore();
		keeper.AddScore();
		Assert.Equal(new[] { "PLAYER,1,3,0", "B,9,0,0" }, Scores());
	}
	
	[Fact]
	public void ValueBarStaysInBoundsAndContextFieldWraps ()
	{
		Begin(1);
		Lines("wait 0.3", "press S", "wait 0.3", "press Return", "wait 0.1");
		ValueBar bar = Find<ValueBar>("MusicBar");
		// Sections past either end clamp the value to 1 or 0.
		bar.SetCurrentSection(11);
		Assert.Equal(1, bar.GetValue());
		bar.SetCurrentSection(-1);
		Assert.Equal(0, bar.GetValue());
		ContextField vSync = Find<ContextField>("VSync");
		vSync.PreviousContext();
		vSync.PreviousContext();
		// Two steps back from the On that the settings file loaded end on On again.
		Assert.Equal("On", Find<TextMesh>("VSync").text);
	}
	
	[Fact]
	public void PlayLoadsByNameWithUseName ()
	{
		Begin(1);
		LoadSceneBtn button = Find<LoadSceneBtn>("Play");
		button.UseName = true;
		button.SceneName = "Game";
		// Level 0 is the logo level, so reaching the game's _Manager shows that the scene name was
		// used instead of the index.
		button.LevelToLoad = 0;
		Lines("wait 0.3", "press Return", "wait 0.1");
		Assert.NotNull(GameObject.Find("_Manager"));
	}
}
