/*
 * Checks menu navigation, ads at each transition, pausing, and level ends by clicking labels and
 * matching the printed tree.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Matches Canvas with only MainMenu under it, followed by lines indented at least four spaces.
	/// Placed before "$", it means no other menu is shown.
	/// </summary>
	const string MainMenuAlone = "Canvas\n  MainMenu\n(    .*\n)*";

	[Fact]
	public void StartShowsTheMainMenuAlone ()
	{
		// With no labels, Click returns only the startup output and the tree. Cash at $0 must be
		// the last line.
		Assert.Matches ("menu music \\(loop\\)\n.*Admob banner\n(.*\n)*" + MainMenuAlone + "    Cash: \\$0\n$", Click ());
	}

	[Fact]
	public void PlayGoesOnToTheGameAndBackReturns ()
	{
		Assert.Contains ("interstitial at PlayNext", Click ("Play"));
		Assert.Contains ("interstitial at Back", Click ("Select", "Back"));
		Assert.Matches (MainMenuAlone + "$", Click ("Back"));
		// "Game_Play" comes from the scene-load log line.
		Assert.Matches ("Game_Play\n(.*\n)*Canvas\n  GamePlayMenu\n    Pause\n$", Click ("Play", "Select", "Play"));
		bool loaded = false;
		// The callback must already have run when the call returns, and LoadingPanel must no
		// longer be findable as an active object.
		UI.LoadSceneAsync ("UI_Scene", () => loaded = GameObject.Find ("LoadingPanel") == null);
		Assert.True (loaded);
	}

	[Fact]
	public void PauseStopsTimeUntilResumeRestartOrMainMenu ()
	{
		Assert.Contains ("at Paused", Click ("Play", "Select", "Play", "Pause"));
		// Pausing sets timeScale to 0. Resume, Restart and Main Menu must each put it back to 1.
		Assert.Equal (0, Time.timeScale);
		Assert.DoesNotContain ("GamePausedMenu", Click ("Resume"));
		Assert.Equal (1, Time.timeScale);
		Click ("Pause", "Restart");
		Assert.Equal (1, Time.timeScale);
		Assert.Matches ("MainMenu\n.*UI_Scene\n.*menu music(.*\n)*" + MainMenuAlone + "$", Click ("Pause", "Main Menu"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void LevelEndsShowOnceAndNextLevelStopsAtTheLast ()
	{
		Click ("Play", "Select", "Play");
		// A second ShowLevelFailed must add no second sound or menu; the same holds for level
		// clear.
		Assert.Single (Regex.Matches (Click ("ShowLevelFailed", "ShowLevelFailed"), "game over\n.*LevelFailed"));
		Assert.Single (Regex.Matches (Click ("Restart", "ShowLevelClear", "ShowLevelClear"), "level complete\n.*LevelClear"));
		// numberOfLevels is 10, so Next Level goes from 9 to 10 and then stays at 10.
		UI.CurrentSelectedLevel = 9;
		Click ("Next Level", "ShowLevelClear", "Next Level");
		Assert.Equal (10, UI.CurrentSelectedLevel);
	}

	[Fact]
	public void InitLevelsAddsNumberedLevelButtons ()
	{
		// The six spaces place each numbered button at depth 3: Canvas, LevelsMenu, Levels.
		Assert.Contains (string.Concat (Enumerable.Range (1, 10).Select (i => "      " + i + "\n")), Click ("Play", "Select", "InitLevels"));
	}
}
