/*
 * Covers the Logo and Manu scenes without Play; each test runs 151 frames to get past the logo
 * timer into Manu.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game {

	[Fact]
	public void LogoGivesWayToManuAfterItsTimer()
	{
		Run(150);
		// Frame 150 is still the logo and frame 151 switches, which is why Play runs 151.
		Assert.Equal("Logo", Application.loadedLevelName);
		Run(1);
		Assert.Equal("Manu", Application.loadedLevelName);
	}

	[Fact]
	public void PlayStartsWithNoCansAndTimeRunning()
	{
		Run(151);
		// Both values are spoiled before the click to show that PLAY resets them.
		GasCounter.counter = 3;
		Time.timeScale = 0;
		Click("PLAY");
		Assert.Equal("Start", Application.loadedLevelName);
		Assert.Equal(0, GasCounter.counter);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SettingsSetSensitivityAndQualityAndPanelsClose()
	{
		Run(151);
		GUI.slides[1] = 5;
		GUI.slides[2] = 30;
		GUI.slides[3] = 1;
		Click("SETTINGS");
		Run(1);
		Assert.Equal(5, MouseLook.speedx);
		// Traced from the sliders: slide 1 at 5 gives speedx 5, slide 2 at 30 gives speedy 20, and
		// slide 3 at 1 gives quality level 1 and camera setting 2.
		Assert.Equal(20, MouseLook.speedy);
		Assert.True(Shows("QUALITY: FAST"));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(2, CamerSettings.setting);
		Click("BACK");
		Run(1);
		Assert.False(Shows("QUALITY: FAST"));
		Click("SEE CONTROLS");
		Assert.Contains(GUI.lines, l => l.Contains("P  -  PAUSE"));
		Click("PLAY");
		Time.timeScale = 0;
		Run(1);
		Assert.True(Shows("[SEE CONTROLS]"));
		Assert.DoesNotContain(GUI.lines, l => l.Contains("P  -  PAUSE"));
	}

	[Fact]
	public void MusicFadesInOnManuAndStaysSingle()
	{
		Run(151);
		Click("PLAY");
		Run(100);
		Assert.True(One<Music>().GetComponent<AudioSource>().volume < 0.01f);
		// One uses Single, so reloading Manu must leave exactly one Music and one MenuPopup.
		Application.LoadLevel("Manu");
		Run(20);
		Assert.True(One<Music>().GetComponent<AudioSource>().volume > 0.7f);
		One<MenuPopup>();
	}
}
