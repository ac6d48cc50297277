/*
 * Runs the game end to end through Host.Run with scripted command lines, then checks the printed
 * output, the GUI draw records, prefs and component fields left behind. Engine, input, prefs and
 * scene are static and shared, so parallel runs are turned off, and each Play restarts through
 * Host.Start. The last Play's scene stays in place, so a test can look objects up with
 * GameObject.Find and go on with Host.Exec. Open puts the menu clicks that reach a level ahead of
 * a test's own commands.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start through its commands, as a user does, and reads what the game did.</summary>
public class GameTests
{
	static string Play(params string[] commands)
	{
		var output = new StringWriter();
		Host.Run(new StringReader(string.Join("\n", commands)), output);
		return output.ToString();
	}

	/// <summary>From the main menu through the level grid and the loading screen into a level (0 is LevelA).</summary>
	static string[] Open(int level, params string[] then)
	{
		// Play sits under 300 300. Grid tiles are five to a row, at x 175 + 100 per column and y
		// 285 + 100 per row, so level 7, LevelH, clicks 375 385. The two frames take the Loading
		// screen on to the level.
		return new[] { "click 300 300", "click " + (175 + 100 * (level % 5)) + " " + (285 + 100 * (level / 5)), "frames 2" }.Concat(then).ToArray();
	}

	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static bool Drawn(string line) { return GUI.drawn.Contains(line); }
	static bool Label(string style) { return GUI.drawn.Any(d => d.StartsWith("label " + style + " ")); }
	/// <summary>
	/// These are the end row's buttons as drawn on the default 1280x800 screen.
	/// </summary>
	const string Retry = "button retry 712 445 285 105", Next = "button next 712 445 285 105";

	[Fact]
	public void MainMenuButtons()
	{
		Assert.Contains("scene levelSelection", Play("click 300 300"));
		Assert.Contains("scene instructionScreen", Play("click 300 400"));
		Assert.Equal(2, Play("click 300 500", "click 300 590").Split('\n').Count(l => l.StartsWith("url http://play.google.com")));
		Assert.EndsWith("scene LevelA\nad interstitial loaded\nscene mainMenu\n", Play(Open(0, "click 1100 50", "frames 1")));
		Assert.Equal(0, PlayerPrefs.GetInt("Played"));
	}

	[Fact]
	public void LevelGridStoresTheLevelAndLoadsIt()
	{
		for (int i = 0; i < 15; i++)
		{
			string name = "Level" + (char)('A' + i);
			Assert.EndsWith("scene Loading\nscene " + name + "\nad interstitial loaded\n", Play(Open(i)));
			Assert.Equal(name, PlayerPrefs.GetString("LevelToLoad"));
		}
		Assert.EndsWith("scene mainMenu\n", Play("click 300 300", "click 380 590"));
	}

	[Fact]
	public void LoadingWithNoLevelStoredStays()
	{
		// Goes straight to Loading with nothing stored under LevelToLoad; 3 is Loading's index in
		// Host.Scenes.
		Host.Start(TextWriter.Null);
		Application.LoadLevel("Loading");
		Engine.Load();
		Host.Exec("frames 3");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void InstructionScreen()
	{
		Assert.EndsWith("log Help\n", Play("click 300 400", "click 600 400"));
		Assert.EndsWith("scene mainMenu\n", Play("click 300 400", "click 200 590"));
	}

	[Fact]
	public void EscapeQuitsInEveryScene()
	{
		foreach (string scene in Host.Scenes)
		{
			var output = new StringWriter();
			Host.Start(output);
			Application.LoadLevel(scene);
			Engine.Load();
			Host.Exec("frames 1");
			Host.Exec("key Escape");
			Assert.True(Engine.quit, scene);
			Assert.EndsWith("quit\n", output.ToString());
		}
	}

	[Fact]
	public void DrivingGasBrakeReverseAndSteeringCap()
	{
		Play(Open(0, "pad Gas Pad 1", "frames 1"));
		var wheel = Get<WheelCollider>("frontLeft");
		Assert.Equal(100, wheel.motorTorque, 3);
		Host.Exec("pad Gas Pad 0");
		// While moving forward, the brake pad brakes; further down, at rest, the same pad drives
		// in reverse.
		Host.Exec("velocity car 0 0 1");
		Host.Exec("frames 1");
		Host.Exec("pad Brake Pad 1");
		Host.Exec("frames 1");
		Assert.Equal(500, wheel.brakeTorque);
		Assert.Equal(0, wheel.motorTorque);
		Host.Exec("velocity car 0 0 0");
		Host.Exec("pad Brake Pad 0");
		Host.Exec("frames 1");
		Host.Exec("pad Brake Pad 1");
		Host.Exec("frames 1");
		Assert.Equal(0, wheel.brakeTorque);
		Assert.Equal(-100, wheel.motorTorque, 3);
		Host.Exec("tilt -1");
		// Sixty frames of full left tilt bring both front wheels to the car's maxAngle of 30,
		// negated, and no further.
		Host.Exec("frames 60");
		Assert.Equal(-30, wheel.steerAngle);
		Assert.Equal(-30, Get<WheelCollider>("frontRight").steerAngle);
	}

	[Fact]
	public void ConnectPadHitchesAndReleasesTheTrailer()
	{
		Play(Open(5, "pad Connect Pad 1", "frames 1", "pad Connect Pad 0", "frames 30"));
		Transform trailer = GameObject.Find("trailer").transform, hook = GameObject.Find("hook").transform;
		Assert.Same(hook, trailer.parent);
		Assert.Equal(hook.position, trailer.position);
		Assert.True(Get<game>("game").connected);
		Assert.True(Drawn("label tnpark 272 30 144.7 19.8"));
		Host.Exec("move car 0 0.5 10");
		// The hook is 2.5 behind the car, so moving the car to z 10 carries the hitched trailer to
		// 10 - 2.5 = 7.5.
		Assert.Equal(new Vector3(0, 0.5f, 7.5f), trailer.position);
		Host.Exec("pad Connect Pad 1");
		Host.Exec("frames 2");
		Assert.Null(trailer.parent);
		Assert.False(Get<game>("game").connected);
		// A Connect Pad press in LevelA, which has no trailer, must not raise an error.
		Assert.DoesNotContain("error", Play(Open(0, "pad Connect Pad 1", "frames 2")));
	}

	[Fact]
	public void CrashShowsLabelThenRetryRow()
	{
		Play(Open(0, "hit car cone", "frames 100"));
		Assert.True(Label("crashed"));
		Assert.False(Drawn(Retry));
		Host.Exec("frames 1");
		Assert.True(Drawn(Retry));
		Assert.EndsWith("loaded\nscene LevelA\n", Play(Open(0, "hit car cone", "frames 101", "click 800 500")));
	}

	[Fact]
	public void CrashTagsOfCarAndTrailer()
	{
		// In LevelK, car against garage and trailer against crate cause no crash; trailer against
		// garage does.
		Play(Open(10, "hit car garage", "hit trailer crate"));
		Assert.False(Get<Car>("car").crashed);
		Host.Exec("hit trailer garage");
		Assert.True(Get<Car>("car").crashed);
	}

	[Fact]
	public void LostCargoShowsCentredLabelThenRetryRow()
	{
		// At 1920x1200 every rect is 1.5 times its 1280x800 size: the retry button's 712, 445,
		// 285, 105 become 1068, 667.5, 427.5, 157.5.
		Play(Open(5, "screen 1920 1200", "hit crate trailer", "frames 101"));
		Assert.False(Label("cargolost"));
		Host.Exec("hit crate ground");
		Host.Exec("frames 101");
		Assert.True(Drawn("label cargolost 528 550.5 864 97.5"));
		Assert.True(Drawn("button retry 1068 667.5 427.5 157.5"));
	}

	[Fact]
	public void ParkingClearsTheLevelAndNextLoadsTheNextScene()
	{
		Play(Open(0, "move car 0 0.5 20", "frames 2"));
		Assert.True(Label("clear"));
		Host.Exec("frames 102");
		Assert.True(Drawn(Next));
		var output = new StringWriter();
		Engine.output = output;
		Host.Exec("click 800 500");
		Host.Exec("key R");
		Host.Exec("click 1100 700");
		Host.Exec("click 100 700");
		Host.Exec("click 1100 50");
		Assert.Equal("scene LevelB\nad interstitial loaded\nscene LevelB\nad interstitial loaded\n" +
			"url http://play.google.com/store/apps/developer?id=Sample+Studio\n" +
			"url http://play.google.com/store/apps/developer?id=Sample+Studio\nscene mainMenu\n", output.ToString());
		Assert.EndsWith("scene mainMenu\n", Play(Open(14, "move car 0 0.5 20", "move trailer 0 0.5 17.5", "frames 105", "click 800 500")));
	}

	[Fact]
	public void ParkingNeedsEverySensorInsideAndUnderHalfAKilometreAnHour()
	{
		// 0.13 m/s is 0.468 km/h, under half a kilometre an hour, while 0.14 gives 0.504. Trailer
		// sensors lie 2 ahead of and 2 behind its centre, so at 16.9 the rear one, at 14.9, is
		// outside the spot's z 15 to 20.
		Play(Open(5, "move car 0 0.5 20", "velocity car 0 0 0.13", "move trailer 0 0.5 16.9", "frames 1"));
		var gs = Get<game>("game");
		Assert.True(gs.carParked);
		Assert.False(gs.trailerParked);
		Assert.False(Label("clear"));
		Host.Exec("velocity car 0 0 0.14");
		Host.Exec("move trailer 0 0.5 17.5");
		Host.Exec("frames 1");
		Assert.False(gs.carParked);
		Assert.True(gs.trailerParked);
		// At z 19.4 the car's rear sensors sit at 17.4, just short of its spot's edge at 17.5.
		Play(Open(10, "move car 0 0.5 19.4", "move trailer 0 0.5 17.5", "frames 1"));
		Assert.False(Get<game>("game").carParked);
		Assert.True(Get<game>("game").trailerParked);
	}

	[Fact]
	public void CountdownRunsOutOfTime()
	{
		// 499 frames of 0.02 s are just under 10 s; the 2600 after them add 52 s, past the 60 s
		// limit.
		Play(Open(0, "frames 499"));
		Assert.True(Label("00:50"));
		Host.Exec("frames 2600");
		Assert.True(Label("00:00"));
		Assert.True(Label("outoftime"));
		Assert.True(Get<Car>("car").outOfTime);
		Host.Exec("frames 101");
		Assert.True(Drawn(Retry));
	}

	[Fact]
	public void InterstitialOnEveryThirdPlay()
	{
		// A crash, then retry, reloads the level; the third play, ended by a crash or by parking,
		// is the one that shows the interstitial.
		string crashAndRetry = "hit car cone\nframes 101\nclick 800 500\nframes 1";
		foreach (string end in new[] { "hit car cone", "move car 0 0.5 20" })
		{
			string output = Play(Open(0, crashAndRetry, crashAndRetry, end, "frames 105"));
			Assert.Single(output.Split('\n'), l => l == "ad interstitial shown");
			Assert.EndsWith("ad interstitial shown\n", output);
			// An ad loaded again while the end row stays up is not shown again by it.
			AdmobAd.Instance().LoadInterstitialAd(true);
			Engine.output = new StringWriter();
			Host.Exec("frames 300");
			Assert.DoesNotContain("shown", Engine.output.ToString());
		}
	}

	[Fact]
	public void WheelsSitOnTheGroundOrHangAndSpin()
	{
		Play(Open(0, "frames 1"));
		Transform wheel = GameObject.Find("frontLeftWheel").transform;
		Assert.Equal(0.4f, wheel.position.y, 3);
		Host.Exec("move car 0 5 0");
		Host.Exec("rpm frontLeft 100");
		Host.Exec("frames 2");
		// The wheel collider sits 0.1 below the car's centre, so with the car at y 5 it is at 4.9;
		// 4.7 is that less the suspensionDistance of 0.2.
		Assert.Equal(4.7f, wheel.position.y, 3);
		Assert.Equal(Quaternion.Euler(12, 0, 0).ToString(), wheel.rotation.ToString());
	}

	[Fact]
	public void FpsControllerMovesTheMotor()
	{
		Play(Open(0, "axis Horizontal 1", "axis Vertical 1", "button Jump 1", "frames 2"));
		var motor = Get<CharacterMotor>("FPS");
		Assert.True(motor.inputJump);
		// Both axes at 1 give a direction of 1/√2 ≈ 0.7071 on x and z once normalized.
		Assert.Equal(0.7071f, motor.inputMoveDirection.x, 4);
		Assert.Equal(0.7071f, motor.inputMoveDirection.z, 4);
		Assert.True(motor.transform.position.x > -10);
	}
}
