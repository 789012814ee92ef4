/*
 * Each test plays a session through the start by command lines, then reads the printed screens,
 * inspections and the saved-preferences file. It covers the menu, loading, level select,
 * countdown, markers, damage, cargo falls, pause, result windows, debug keys and dialogs.
 * Play.Shows splits the output at each show, so shows[i] is the i-th screen. Tests that need saved
 * progress across two runs pass the same folder to Play.RunIn.
 */
using System.IO;
using Xunit;

/// <summary>The menu, loading, level select and the level session, played through the start.</summary>
public class SessionTests
{
	[Fact]
	public void MenuButtonsSlideInAndOutAndTheShowcaseTruckTurns()
	{
		string output = Play.Run("wait 1", "inspect ShowcaseTruck", "show", "click MoreClose", "show", "click Play", "show");
		// shows[0] is the menu after one second, shows[1] follows the more-games close, and
		// shows[2] follows the Play click.
		string[] shows = Play.Shows(output);
		Assert.Contains("button: Play\nbutton: Exit\nbutton: MoreGames", shows[0]);
		Assert.DoesNotContain("MoreGames", shows[1]);
		Assert.DoesNotContain("button", shows[2]);
		Assert.Contains("eulerAngles = (0, 344.7", output);
	}

	[Fact]
	public void LoadingTextRisesToAHundredThenTheGameSceneRuns()
	{
		// Loading progress rises a quarter a frame, and the text follows it.
		string output = Play.Run("click Play", "wait 0.04", "show", "wait 0.06", "show", "wait 0.02", "show");
		Assert.Contains("text: Loading 25% (white)", output);
		// The 100% text and the Game scene are printed together, because the scene is replaced the
		// frame after progress reaches 1.
		Assert.Contains("text: Loading 100% (white)\nscene: Game", output);
	}

	[Fact]
	public void CompletedLevelsOpenTheNextAndStayOpenAfterARestart()
	{
		string folder = Play.NewFolder();
		// F5 completes the running level. Completing level 1 opens level 2 only, so the click on 3
		// is refused.
		string output = Play.RunIn(folder, null, "click Play", "wait 1", "click 1", "wait 2", "key F5", "click Levels", "show", "click 3");
		Assert.Contains("button: 2\nbutton: 3 (locked)", output);
		Assert.Contains("click: 3 is locked", output);
		// A second run in the same folder reads the saved PlayerPrefs.txt, so the unlocked level
		// is still open.
		Assert.Contains("button: 2\nbutton: 3 (locked)", Play.RunIn(folder, null, "click Play", "wait 1", "show"));
	}

	[Fact]
	public void LevelStartPlacesCargoAndReleasesTruckAndCargo()
	{
		string output = Play.Run(Play.Level(1, "wait 0.8", "inspect cargo1(Clone)", "wait 0.2", "inspect cargo1(Clone)", "inspect box", "inspect truck",
			"wait 0.5", "inspect box", "inspect truck", "inspect marker(Clone)", "inspect audioBgmusic"));
		Assert.Equal(1, Play.Count(output, @"cargo1\(Clone\) \(active\)\n  Transform.localPosition = \(0, 2, -6\)"));
		// spawned runs from the last cargo inspect, and released runs from the last box inspect.
		string spawned = Play.After(output, "cargo1(Clone) ("), released = Play.After(output, "cargo1(Clone)/box");
		// With the released part cut out, spawned covers the cargo, box and truck at one second,
		// and all three are frozen.
		Assert.Equal(3, Play.Count(spawned.Replace(released, ""), "constraints = FreezeAll"));
		Assert.Equal(0, Play.Count(released, "constraints = FreezeAll"));
		Assert.Contains("marker(Clone) (active)\n  Transform.localPosition = (-30, 0, 40)", output);
		// After the level start, the background music plays unmuted.
		Assert.Contains("AudioSource.mute = False", Play.After(output, "BgMusic/audioBgmusic"));
		Assert.Contains("AudioSource.isPlaying = True", Play.After(output, "BgMusic/audioBgmusic"));
	}

	[Fact]
	public void CountdownShowsMinutesAndSecondsTurnsRedUnderAMinuteAndFailsAtZero()
	{
		// The asserts imply that level 1 starts at 1:30. After about 25 seconds the timer shows 90
		// − 25 = 65 seconds, 1:05. At 1:00 it is still white, and at 0:58 it is red. After 59 more
		// seconds it would be below zero, and the level fails.
		string output = Play.Run(Play.Level(1, "wait 24.9", "show", "wait 5", "show", "wait 2", "show", "wait 59", "show"));
		Assert.Contains("text: 1:05 (white)", output);
		Assert.Contains("text: 1:00 (white)", output);
		Assert.Contains("text: 0:58 (red)", output);
		Assert.Contains("text: !!! Level Failed !!!  /  Time Finished. (red)", output);
	}

	[Fact]
	public void MarkersAddAMinuteAndTurnTheArrowUntilTheParkingMarkerCompletesTheLevel()
	{
		// The first marker triggers about 2 seconds into the level, and the show comes about 0.98
		// seconds after it.
		string output = Play.Run(Play.Level(1, "wait 2", "trigger WayPoint", "inspect audioBgmusic", "wait 0.98", "show", "inspect arrow",
			"trigger WayPoint", "inspect parking(Clone)", "trigger WayPoint", "show", "inspect GManager"));
		Assert.Contains("AudioSource.isPlaying = True", Play.After(output, "GManager/audioBgmusic").Split("BgMusic")[0]);
		// 90 − 3 + 60 = 147 seconds, shown as 2:27, so the marker added a minute.
		Assert.Contains("text: 2:27 (white)", output);
		Assert.Contains("eulerAngles = (2.011, 20.556", output);
		// The second marker spawns the parking spot. The next trigger, on it, completes the level.
		Assert.Contains("parking(Clone) (active)\n  Transform.localPosition = (-30, 0, 120)", output);
		Assert.Contains("text: !!! Level 1 Completed !!! (green)\nbutton: Next", output);
		// Two markers each add 60, so 90 − 3 + 120 = 207, with the time frozen at completion.
		Assert.Contains("GManager.timeRemaining = 207", output);
	}

	[Fact]
	public void CompletionRaisesProgressOnlyPastTheStoredLevelAndWindowButtonsWork()
	{
		string folder = Play.NewFolder();
		// Level 1 and level 2 are completed, level 2 is replayed, then failed with F6, and level 1
		// is completed again from the level list.
		string output = Play.RunIn(folder, null, "click Play", "wait 1", "click 1", "wait 2", "key F5", "click Next", "wait 2", "key F5", "show",
			"click Replay", "wait 2", "show", "key F6", "click Levels", "click 1", "wait 2", "key F5", "show");
		string[] shows = Play.Shows(output);
		Assert.Equal(3, Play.Count(output, "ad: interstitial interstitial-unit"));
		Assert.Contains("text: Level: 2 (white)\ntext: !!! Level 2 Completed !!! (green)\nbutton: Next", shows[0]);
		Assert.Contains("text: 1:38 (white)", shows[1]);
		Assert.Contains("text: !!! Level 1 Completed !!!", shows[2]);
		// Completing level 1 last leaves the stored value at 2, because only a completion past it
		// raises it.
		Assert.Contains("Gameplayed=2", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
	}

	[Fact]
	public void TheLastLevelShowsTheCongratulationsAndNoNext()
	{
		// Level 8 is the last level: its completion shows the congratulations text with Replay and
		// no Next.
		string output = Play.Run(Play.Level(8, "wait 2", "key F5", "show"));
		Assert.Contains("text: !!! Congratulations !!!  /  You Successfully Finished Game. Thank you for play. (green)\nbutton: Replay", output);
		Assert.DoesNotContain("button: Next", output);
	}

	[Fact]
	public void HitsDamageTheTruckUntilItFailsWithTheHudCappedAtAHundred()
	{
		// Hits add up to the damage shown: 20.4 shows %20, then 20.4 + 30.6 = 51 shows %51 in red.
		string[] shows = Play.Shows(Play.Run(Play.Level(1, "wait 2", "hit truck wall 20.4", "show", "hit truck wall 30.6", "show", "hit truck wall 50", "show")));
		Assert.Contains("text: %20 (white)", shows[0]);
		Assert.Contains("text: %51 (red)", shows[1]);
		Assert.Contains("text: !!! Level Failed !!!  /  Truck Damaged. (red)", shows[2]);
		// The third hit brings the total to 101, which fails the truck, while the HUD stops at
		// %100.
		Assert.Contains("text: %100 (red)", shows[2]);
	}

	[Fact]
	public void CargoHittingTheGroundFailsOncePerRelease()
	{
		// A hit of 2 on the ground doesn't fail, while 5 does. Right after Replay, before the
		// cargo is released, a hit doesn't fail. Two seconds later, after the release, it fails
		// again.
		string[] shows = Play.Shows(Play.Run(Play.Level(1, "wait 2", "hit box zemin 2", "show", "hit box zemin 5", "show", "click Replay", "hit box zemin 5", "show",
			"wait 2", "hit box zemin 5", "show")));
		Assert.DoesNotContain("Failed", shows[0]);
		Assert.Contains("text: !!! Level Failed !!!  /  Cargo fell down from the chassis. Try Again. (red)", shows[1]);
		Assert.DoesNotContain("Failed", shows[2]);
		Assert.Contains("Cargo fell down", shows[3]);
	}

	[Fact]
	public void PauseFreezesAndMutesAndItsButtonsWork()
	{
		// The level is paused two seconds in, so the 1:28 shown after 5 paused seconds proves the
		// timer was frozen.
		string output = Play.Run(Play.Level(1, "wait 2", "click Pause", "wait 5", "show", "inspect audioBgmusic", "inspect truck", "click Resume", "wait 1", "show",
			"click Pause", "click Restart", "wait 10", "show", "click Pause", "click Levels", "show", "click 1", "wait 3", "click Pause", "click Menu", "wait 0.1"));
		string[] shows = Play.Shows(output);
		Assert.Contains("button: Resume", shows[0]);
		Assert.Contains("text: 1:28 (white)", shows[0]);
		Assert.Contains("AudioSource.mute = True", Play.After(output, "BgMusic/audioBgmusic"));
		Assert.Contains("AudioSource.mute = True", Play.After(output, "truck (active)"));
		// After Resume and one second, the timer has moved to 1:27 and the pause window is gone.
		Assert.Contains("text: 1:27 (white)", shows[1]);
		Assert.DoesNotContain("button: Resume", shows[1]);
		// Restart begins level 1 again, so 10 seconds later the timer shows 90 − 10 = 80 seconds,
		// 1:20.
		Assert.Contains("text: 1:20 (white)", shows[2]);
		Assert.Contains("button: 1\n", shows[3]);
		Assert.Contains("scene: Menu", Play.After(output, "scene: Game"));
	}

	[Fact]
	public void KeysCompleteAndFailTheRunningLevelAndEraseProgress()
	{
		string folder = Play.NewFolder();
		// F6 fails the level, showing its number and Replay without a completion text. F5
		// completes it, and F10 erases the saved progress.
		string[] shows = Play.Shows(Play.RunIn(folder, null, Play.Level(1, "key F6", "show", "click Replay", "key F5", "show", "key F10")));
		Assert.Contains("text: Level: 1 (white)\nbutton: Replay", shows[0]);
		Assert.Contains("text: !!! Level 1 Completed !!! (green)", shows[1]);
		Assert.Contains("log: Silindi.", shows[1]);
		// After F10, a new run in the same folder finds level 2 locked again.
		Assert.Contains("button: 2 (locked)", Play.RunIn(folder, null, "click Play", "wait 1", "show"));
	}

	[Fact]
	public void HelpOkResumesTimeAndTheDialogRestartClosesAfterASecond()
	{
		// The help window's OK and the in-level Restart dialog each close about a second after the
		// click: they are still shown at 0.9 seconds and gone by 1.1.
		string[] shows = Play.Shows(Play.Run("click Play", "wait 1", "click OK", "wait 0.9", "show", "wait 0.2", "show", "click 1", "wait 2", "click Restart",
			"wait 0.9", "show", "wait 0.2", "show"));
		Assert.Contains("button: OK", shows[0]);
		Assert.DoesNotContain("button: OK", shows[1]);
		Assert.Contains("button: Restart", shows[2]);
		Assert.DoesNotContain("button: Restart", shows[3]);
	}
}
