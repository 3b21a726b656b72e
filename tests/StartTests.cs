/*
 * After Play, checks the HUD and pause, music and ambience, the camera quality switch, walking,
 * jumping and crouching, a ceiling, a fatal landing, mouse look, the use prompt, the monitor and
 * the fan.
 */
using UnityEngine;
using Xunit;

public class StartTests : Game {

	public StartTests()
	{
		Play();
	}

	[Fact]
	public void HudShowsTheCountAndPPausesAndResumes()
	{
		Assert.True(Shows("0/8 Gas Cans"));
		// While playing, the cursor is locked; pausing sets the time scale to 0 and shows the
		// cursor.
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Run(1, "p");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows("box") && Shows("[RESTART]"));
		Assert.True(Cursor.visible);
		Run(1, "p");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Cursor.visible);
	}

	[Fact]
	public void MusicFadesOutWhilePlayingAndInWhilePausedAndOneAmbienceSurvivesARestart()
	{
		Run(100);
		// 100 frames of play fade the music below 0.01, and 60 paused frames bring it above 0.9.
		Assert.True(Music.volume < 0.01f);
		Run(1, "p");
		Run(60);
		Assert.True(Music.volume > 0.9f);
		Click("RESTART");
		Run(2);
		Assert.Equal("Start", Application.loadedLevelName);
		One<AmbiSound>();
	}

	[Fact]
	public void TheQualitySettingTurnsOnOneCamera()
	{
		CamerSettings quality = Cam.GetComponent<CamerSettings>();
		// Setting 0 from Game turns on camera 1; slider 3 at 0 turns on camera 2 instead.
		Assert.Equal(new[] { false, true, false }, quality.cameras.ConvertAll(c => c.activeSelf));
		Run(1, "p");
		GUI.slides[3] = 0;
		Click("SETTINGS");
		Run(1, "p");
		Run(1);
		Assert.Equal(new[] { false, false, true }, quality.cameras.ConvertAll(c => c.activeSelf));
	}

	[Fact]
	public void WalkJumpCrouchAndFootsteps()
	{
		Run(20, "w");
		// 20 frames give 1.5 to 1.7 along z, about 0.08 a frame; crouched, 20 frames give 0.75 to
		// 0.85, about half.
		Assert.InRange(Player.transform.position.z, 1.5f, 1.7f);
		Assert.NotEmpty(Player.GetComponent<AudioSource>().played);
		Run(1, "space");
		Run(12);
		Assert.True(Player.transform.position.y > 0.8f);
		Run(40, "ctrl");
		Assert.Equal(0, Player.transform.position.y, 3);
		// Holding ctrl for 40 frames leaves the player on the ground with height 0.8 and the
		// camera at local y 0.68.
		Assert.Equal(0.8f, Player.GetComponent<CharacterController>().height, 2);
		Assert.Equal(0.68f, Cam.transform.localPosition.y, 2);
		float z = Player.transform.position.z;
		Run(20, "w", "ctrl");
		Assert.InRange(Player.transform.position.z - z, 0.75f, 0.85f);
		// At twice the physics rate, a press in a frame with or without a fixed step jumps.
		Time.captureFramerate = 100;
		for (int i = 0; i < 2; i++)
		{
			Run(100);
			Run(1, "space");
			Run(24);
			Assert.True(Player.transform.position.y > 0.8f);
		}
	}

	[Fact]
	public void UnderACeilingThePlayerStaysDownAndCannotRise()
	{
		Run(39, "s");
		Run(30);
		// After backing under the ceiling, the height stays crouched, and a jump stays below 0.6.
		Assert.True(Player.GetComponent<CharacterController>().height < 0.85f);
		Run(1, "space");
		Run(5);
		Assert.True(Player.transform.position.y < 0.6f);
	}

	[Fact]
	public void AHardLandingKillsAndTheGameGoesBackToManu()
	{
		Run(250, "a");
		Assert.Null(Player);
		// On death the camera is detached with look off; it then falls, use is turned off, and 50
		// more frames reach Manu with the count reset from 4 to 0.
		Assert.Null(Cam.transform.parent);
		Assert.False(Cam.GetComponent<MouseLook>().enabled);
		Assert.Contains(GUI.lines, l => l.StartsWith("<dead"));
		Assert.False(Shows("<crosshair>"));
		float y = Cam.transform.position.y;
		Run(150);
		Assert.True(Cam.transform.position.y < y);
		Assert.False(Cam.GetComponent<Use>().enabled);
		GasCounter.counter = 4;
		Run(50);
		Assert.Equal(0, GasCounter.counter);
		Assert.Equal("Manu", Application.loadedLevelName);
	}

	[Fact]
	public void MouseTurnsTheBodyAndTiltsTheCameraWithinEightyEightDegrees()
	{
		Run(10, "right");
		// At speedx 10 each frame turns 2 degrees, so 10 frames give 20; at speedx 5, ten more
		// give 1 degree each, reaching 30.
		Assert.Equal(20, Player.transform.eulerAngles.y, 2);
		MouseLook.speedx = 5;
		Run(10, "right");
		Assert.Equal(30, Player.transform.eulerAngles.y, 2);
		Run(60, "up");
		// 60 frames up clamp the pitch at 272, which is -88; ten frames down at speedy 10 add 20,
		// reaching 292.
		Assert.Equal(272, Cam.transform.eulerAngles.x, 2);
		Run(10, "down");
		Assert.Equal(292, Cam.transform.eulerAngles.x, 2);
		// At twice the physics rate, a move in any one frame turns the view.
		Time.captureFramerate = 100;
		Run(1, "right");
		Run(10);
		// At 100 frames a second one frame of right turns 0.5 degrees, half the step at 50.
		Assert.Equal(30.5f, Player.transform.eulerAngles.y, 1);
		Run(1, "right");
		Run(11);
		Assert.Equal(31, Player.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void UsePromptsAndActsOnlyOnAUseableAhead()
	{
		Run(1, "e");
		Assert.DoesNotContain(GUI.lines, l => l.EndsWith("(Press E)"));
		Assert.True(Shows("<crosshair>"));
		Run(39, "a");
		Assert.True(Shows("Monitor (Press E)"));
		Run(1, "e");
		// Using the monitor advances it from the first feed to "feed 2".
		Assert.Equal("feed 2", One<CCcamera>().GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void TheMonitorShowsTheNextFeedAndOnlyItsCameraWrappingRound()
	{
		CCcamera monitor = One<CCcamera>();
		Assert.Equal(new[] { true, false, false }, monitor.cams.ConvertAll(c => c.activeSelf));
		monitor.Action();
		Assert.Equal(new[] { false, true, false }, monitor.cams.ConvertAll(c => c.activeSelf));
		monitor.Action();
		// Three uses from the first feed wrap back to feed 1 with only the first camera active.
		monitor.Action();
		Assert.Equal("feed 1", monitor.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(new[] { true, false, false }, monitor.cams.ConvertAll(c => c.activeSelf));
	}

	[Fact]
	public void AScreenTextureCoversTheScreenAndTheFanSpinsRoundZ()
	{
		Assert.True(Shows("<grain>"));
		Run(50);
		// 50 frames turn the fan 3 to 3.1 degrees about z.
		Assert.InRange(One<Rotater>().transform.eulerAngles.z, 3, 3.1f);
	}
}
