/*
 * Scripted plays check the truck, its camera, radio, gauges, exhaust, tilt hint and sounds. Each
 * test passes commands (clicks, waits, taps, tilts, pedal presses, inspections) to Play and
 * asserts on the text it prints. Driving starts level 1, takes one inspection of the truck and
 * waits four seconds before the given commands run, so they apply once the driver sits. Most tests
 * split the output on an object's "(active)" heading and check the pieces in the order the
 * inspections were made.
 */
using System.Linq;
using Xunit;

/// <summary>The truck and the cab, played through the start.</summary>
public class TruckTests
{
	/// <summary>
	/// The truck inspection that comes before the four-second wait is truck[0] in the steering
	/// test, taken while the driver has not yet sat down.
	/// </summary>
	static string Driving(params string[] commands) => Play.Run(Play.Level(1, new[] { "inspect truck", "wait 4" }.Concat(commands).ToArray()));

	[Fact]
	public void TiltSteersAndPedalsGiveThrottleAndBrakeOnceTheDriverSits()
	{
		string output = Driving("tilt 0.3", "wait 0.1", "inspect truck", "tilt 0.8", "press Gas", "wait 0.1", "inspect truck",
			"tilt -0.8", "release Gas", "press Brake", "wait 0.1", "inspect truck", "release Brake", "wait 0.1", "inspect truck");
		// Dropping the text before the first heading leaves truck[i] as the output of the i-th
		// truck inspection.
		string[] truck = output.Split("truck (active)")[1..];
		Assert.Contains("AxisCarController.enabled = False", truck[0]);
		Assert.Contains("steerInput = 0.3\n", truck[1]);
		Assert.Contains("throttleInput = 1\n", truck[2]);
		Assert.Contains("steerInput = 0.8007\n", truck[2]);
		// With the brake pressed and the gas released, throttle drops to 0 while the steering
		// follows the tilt to the left.
		Assert.Contains("throttleInput = 0\n  AxisCarController.brakeInput = 1\n  AxisCarController.steerInput = -0.8007\n", truck[3]);
		Assert.Contains("brakeInput = 0\n", truck[4]);
	}

	[Fact]
	public void GaugesShowTheGearFromNeutralAndTheSpeedInKilometresAnHour()
	{
		string[] shows = Play.Shows(Driving("drive 10.2 3", "wait 0.1", "show", "drive -5 0", "wait 0.1", "show", "drive 0 1", "wait 0.1", "show"));
		// If the first drive number is metres a second, then 10.2 × 3.6 = 36.72 shows as 37 and -5
		// shows as 18. Gear 0 shows R, gear 1 shows N, and gear 3 shows 2, counting from neutral.
		Assert.Contains("text: 2 (white)\ntext: 37 (white)", shows[0]);
		Assert.Contains("text: R (white)\ntext: 18 (white)", shows[1]);
		Assert.Contains("text: N (white)\ntext: 0 (white)", shows[2]);
	}

	[Fact]
	public void FullThrottleSpeedsUpTheExhaust()
	{
		string output = Driving("press Gas", "wait 0.1", "inspect exhaust1", "inspect exhaust2", "release Gas", "wait 0.1", "inspect exhaust1", "inspect exhaust2");
		// Each exhaust reports 0.7 under full gas, and both then report 0.2 after the gas is
		// released.
		Assert.Equal(2, Play.Count(output, "startSpeed = 0.7"));
		Assert.Equal(2, Play.Count(Play.After(output, "startSpeed = 0.7"), "startSpeed = 0.2"));
	}

	[Fact]
	public void TheCameraFollowsTheWalkingDriverUntilHeSitsThenLevelStartsSwitchViews()
	{
		string output = Play.Run("click Play", "wait 1", "show", "inspect Main Camera", "inspect walker", "click 1", "wait 4.1", "show", "inspect Main Camera",
			"inspect driver", "key F5", "click Next", "wait 2", "inspect Main Camera", "wait 1.6", "inspect Main Camera");
		string[] camera = output.Split("Main Camera (active)")[1..], shows = Play.Shows(output);
		// The first camera inspection is on the menu, following the walker from close behind; the
		// second comes after the driver sits in the truck.
		Assert.Contains("CarCameras.target = walker\n  CarCameras.distance = 3\n  CarCameras.height = 3.5", camera[0]);
		Assert.Contains("Animator.parameters = [[Forward, 0.5]]", camera[0]);
		Assert.DoesNotContain("button: Gas", shows[0]);
		Assert.Contains("button: Gas\nbutton: Brake\nbutton: Camera", shows[1]);
		Assert.Contains("CarCameras.target = truck\n  CarCameras.distance = 8\n  CarCameras.height = 3\n  CarCameras.pitchAngle = 10", camera[1]);
		Assert.Contains("truck/driver (active)", camera[1]);
		// After F5 and Next the camera is on view 3, and 1.6 seconds later it is on view 1.
		Assert.Contains("view = 3", camera[2]);
		Assert.Contains("view = 1", camera[3]);
	}

	[Fact]
	public void TappingTheRadioTogglesTheSongAndItsLight()
	{
		string output = Driving("inspect light", "tap 600 80", "inspect light", "inspect audioSarki", "tap 100 100", "inspect light", "tap 620 100", "inspect light", "inspect audioSarki");
		string[] light = output.Split("Radio/light ")[1..];
		// Only the taps at about (600, 80) and (620, 100) toggle the light; the tap at (100, 100)
		// leaves it on.
		Assert.Equal(new[] { "(inactive)", "(active)", "(active)", "(inactive)" }, light.Select(l => l.Split("\n")[0]));
		Assert.Contains("isPlaying = True", output.Split("Radio/audioSarki")[1]);
		Assert.Contains("isPlaying = False", Play.After(output, "Radio/audioSarki"));
	}

	[Fact]
	public void TheTiltHintShowsOnTheFirstThreeGameStartsAndGrowsInOncePlayBegins()
	{
		// All four runs share one folder, and this sharing is what lets the count of game starts
		// carry from one run to the next.
		string folder = Play.NewFolder();
		string[] commands = { "click Play", "wait 1", "inspect TiltDescription", "click 1", "wait 1.6", "inspect TiltDescription", "wait 1.5", "inspect TiltIntro" };
		for (int start = 1; start <= 3; start++)
		{
			string output = Play.RunIn(folder, null, commands);
			Assert.Contains("localScale = (0, 0, 0)", output.Split("TiltDescription (active)")[1]);
			Assert.Contains("localScale = (1, 1, 1)", output.Split("TiltDescription (active)")[2]);
			Assert.DoesNotContain("TiltIntro (active)", output);
		}
		// On the fourth start the hint no longer shows at all.
		Assert.DoesNotContain("TiltDescription", Play.RunIn(folder, null, commands));
	}

	[Fact]
	public void MusicLoopsAtHalfVolumeAndSoundsTakeTheSecondSourceWhileTheFirstIsBusy()
	{
		string output = Play.Run("wait 0.1", "inspect audioBgmusic", "click Play", "wait 1", "inspect audioBgmusic", "send GameSoundController PlayCarCrashSound",
			"inspect source2", "send GameSoundController PlayClickSound", "send GameSoundController playCoinHit", "inspect GameSoundController", "inspect source2");
		string[] music = output.Split("BgMusic/audioBgmusic (active)")[1..];
		// The music is inspected once before Play and once after; both times it loops at volume
		// 0.5.
		Assert.Equal(2, music.Length);
		Assert.All(music, m => Assert.Contains("loop = True\n  AudioSource.mute = False\n  AudioSource.volume = 0.5\n  AudioSource.isPlaying = True", m));
		// The second source is idle after the crash sound and is playing once the click and coin
		// sounds follow.
		Assert.Contains("isPlaying = False", output.Split("source2 (active)")[1]);
		Assert.Contains("isPlaying = True", output.Split("source2 (active)")[2]);
		Assert.Contains("isPlaying = True", output.Split("GameSoundController (active)")[1]);
	}
}
