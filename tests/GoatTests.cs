using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The goat level as the example builds it. The goat's own movement is not in the code, so the
/// tests move it onto the obstacles.
/// </summary>
public class GoatTests : EngineTest {

	const string Pause = "down 736 432\nup";
	const string Resume = "down 400 240\nup";

	static GoatLevel Goat(int tutorial = 1){
		PlayerPrefs.SetInt("tutorial", tutorial);
		return new GoatLevel();
	}

	/// <summary>Moves the goat onto the obstacle for one frame, then back to the start for one.</summary>
	static void Hit(GoatLevel level, GameObject obstacle){
		level.goat.transform.position = obstacle.transform.position;
		Host.Frame(Level.FrameSeconds);
		level.goat.transform.position = Vector3.zero;
		Host.Frame(Level.FrameSeconds);
	}

	static string Popup(){
		return GameObject.Find("ScorePopup(Clone)").GetComponent<TextMesh>().text;
	}

	[Fact]
	public void J9_HittingAnObstacleScoresAndSounds(){
		GoatLevel level = Goat();
		Host.Frame(Level.FrameSeconds);
		Hit(level, level.obstacles[2]);
		GameObject popup = GameObject.Find("ScorePopup(Clone)");
		Assert.Equal("20", Popup());
		Assert.Equal(1, Printed("Sound: MainCamera plays goat hit"));
		Assert.Equal(1, Printed("Sound: Goat plays hen"));
		Play("wait 1");
		Assert.Equal(3, popup.transform.position.y, 2);
		Assert.Equal(0, popup.GetComponent<TextMesh>().color.a);
		Assert.Equal(0.4f, popup.transform.localScale.x, 2);
		Play("wait 1");
		Assert.False(popup);
	}

	[Fact]
	public void J9_ScoresByParentTagAndOneCountPerObstacle(){
		GoatLevel level = Goat();
		Host.Frame(Level.FrameSeconds);
		string[] scores = { "10", "10", "20", "20", "20", "30", "50", "5" };
		for(int i = 0; i < scores.Length; i++){
			Hit(level, level.obstacles[i]);
			Assert.Equal(scores[i], Popup());
			Play("wait 2");
		}

		// An unknown tag repeats the last score; an unlisted name plays only the hit.
		level.obstacles[3].transform.parent.tag = "rocks";
		level.obstacles[3].name = "rock";
		Hit(level, level.obstacles[3]);
		Assert.Equal("5", Popup());
		Assert.Equal(1, Printed("Sound: Goat plays cow"));

		// The same obstacle twice in a row counts once.
		Hit(level, level.obstacles[3]);
		Assert.Equal(9, Printed("Sound: MainCamera plays goat hit"));
	}

	[Fact]
	public void J10_TheTutorialAndTheMenu(){
		GoatLevel level = Goat(0);
		Play("wait 1");
		Assert.Equal(1, Printed("Shown: TutorialDialog"));
		Assert.Contains("tutorial\t1", File.ReadAllLines("PlayerPrefs.txt"));
		Play("wait 4.1");
		Assert.False(level.tutorialDialog);
		Play(Pause);
		Assert.False(level.joyStick.GetComponent<JoyStick>().joystickEnabled);
		Assert.True(level.pauseDialog.activeSelf);
		Play(Resume);
		Assert.True(level.joyStick.GetComponent<JoyStick>().joystickEnabled);
		Assert.False(level.pauseDialog.activeSelf);
		Play(Pause, Pause);
		Assert.False(level.pauseDialog.activeSelf);
		Play("down 640 432", "up");
		Assert.Equal("Env1", Application.loadedLevelName);

		// The next run reads the saved pref and shows no tutorial.
		Host.Reset();
		new GoatLevel();
		Play("down 544 432", "up");
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Equal(1, Printed("Shown: TutorialDialog"));
	}

	[Fact]
	public void J11_TheTimeBarShrinksOverItsDuration(){
		// On a 1600 x 900 screen the 200 x 20 pixel bar at (525, 25) of the design screen doubles in width.
		Screen.width = 1600;
		Screen.height = 900;
		GameTimer timer = Goat().timer;
		Host.Frame(Level.FrameSeconds);
		timer.SetTimeDuration(10);
		timer.StartTime();
		Play("wait 5.1");
		Rect bar = GUI.drawn[timer.texture_gameplay_timebar];
		Assert.Equal(196, bar.width, 1);
		Assert.Equal(1050, bar.x, 1);
		Assert.Equal(46.875f, bar.y, 1);
		Assert.Equal(5, timer.GetElapsedTime());
	}

	[Fact]
	public void J11_PausesTogglesAndMovingTheStart(){
		GameTimer timer = Goat().timer;
		timer.SetTimeDuration(10);
		timer.StartTime();
		Play("wait 4.1");
		Assert.Equal(4, timer.GetElapsedTime());
		timer.Pause();
		Play("wait 3");
		Assert.Equal(4, timer.GetElapsedTime());
		timer.Resume();
		Play("wait 2");
		Assert.Equal(6, timer.GetElapsedTime());
		Assert.False(timer.Toggle());
		Play("wait 4");
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		Play("wait 10");
		Assert.True(timer.Toggle());

		// Moving the start past now, or below zero, resets the timer.
		timer.Increment(2);
		Assert.Equal(18, timer.GetElapsedTime());
		timer.Increment(100);
		Assert.Equal(0, timer.GetElapsedTime());
		Play("wait 1.1");
		timer.Decrement(3);
		Assert.Equal(4, timer.GetElapsedTime());
		timer.Decrement(100);
		Assert.Equal(0, timer.GetElapsedTime());
	}
}
