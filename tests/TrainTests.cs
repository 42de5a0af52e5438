/*
 * Builds the train level for a chosen "Level" pref and drives it as a player would: with the
 * example's pointer commands and waits through Play, or with frames stepped directly through
 * Host.Frame. The tests then check the train's speed, how it follows the track, the junction, the
 * stations, the HUD buttons and the wheel, often by counting the lines the scripts print. Each
 * test starts from the reset engine that EngineTest gives it. Tests that build more than one level
 * call Host.Reset between them, so no level, pref or event handler carries over from the one
 * before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The train level as the example builds it, driven by the example's commands where a player would.
/// </summary>
public class TrainTests : EngineTest {

	// The lever: pushed up from its rest, pulled down from the top, pushed up from the bottom.
	const string Accelerate = "down 74 144\nmove 74 160\nmove 74 175\nup";
	/// <summary>
	/// Brake starts near where Accelerate leaves the lever at 175 and pulls it down to 110, so the
	/// lever ends at the bottom.
	/// </summary>
	const string Brake = "down 74 173\nmove 74 150\nmove 74 130\nmove 74 110\nup";
	/// <summary>
	/// AccelerateFromBottom starts at 110, where Brake leaves the lever, and pushes it back up.
	/// </summary>
	const string AccelerateFromBottom = "down 74 110\nmove 74 130\nmove 74 150\nmove 74 170\nup";
	/// <summary>
	/// The same press both opens and closes the pause dialog; J7 shows that a second press sets
	/// timeScale back to 1.
	/// </summary>
	const string Pause = "down 736 432\nup";

	/// <summary>
	/// The pref is written before construction, so the level that is built depends on it; J4 shows
	/// levels 1, 9 and 15 turning on different stations.
	/// </summary>
	static TrainLevel Train(int level){
		PlayerPrefs.SetInt("Level", level);
		return new TrainLevel();
	}

	/// <summary>
	/// Each car has its own follower; J1 checks that every car's speed matches the engine's.
	/// </summary>
	static float Speed(GameObject car){
		return car.GetComponent<TrainWayPointFollow>().speed;
	}

	/// <summary>Runs frames until the condition holds, and fails if it never does.</summary>
	static void RunUntil(Func<bool> condition, int seconds = 60){
		// The condition is checked before each frame, so a condition that already holds runs no
		// frame. The limit is seconds / FrameSeconds frames, and the assertion fails before any
		// frame past it is run.
		for(int frame = 0; !condition(); frame++){
			Assert.True(frame < seconds / Level.FrameSeconds, "timed out");
			Host.Frame(Level.FrameSeconds);
		}
	}

	[Fact]
	public void J1_TheLeverDrivesTheTrain(){
		TrainLevel level = Train(0);
		// About 2 after two seconds means a gain of roughly 1 per second, until it levels off at
		// 10 after the further 20 seconds.
		Play(Accelerate, "wait 2");
		float speed = Speed(level.cars[0]);
		Assert.InRange(speed, 1.95f, 2.1f);
		Assert.All(level.cars, car => Assert.Equal(speed, Speed(car)));
		// The volume and the speed bar's x scale are both speed / 10, so a speed of 10 gives 1.
		Assert.Equal(speed / 10, level.train.trainAudio.volume, 4);
		Assert.Equal(speed / 10, level.train.speedBar.localScale.x, 4);
		Assert.Equal(1, Printed("Animation: HornButton plays blink"));
		Play("wait 20");
		Assert.Equal(10, Speed(level.cars[0]));
		// Five seconds of braking from 10 leaves about 5, so braking sheds roughly 1 per second.
		Play(Brake, "wait 5");
		Assert.InRange(Speed(level.cars[0]), 4.9f, 5.1f);
	}

	[Fact]
	public void J1_BrakingHoldsAtZeroAndTheHornBlinksOncePerStart(){
		TrainLevel level = Train(0);
		// The brake lasts only one second, so the train has not reached zero and the second
		// Accelerate is not a new start: the horn blinks once.
		Play(Accelerate, "wait 1", Brake, "wait 1", Accelerate, "wait 1");
		Assert.Equal(1, Printed("Animation: HornButton plays blink"));
		Play(Brake, "wait 5");
		Assert.Equal(0, Speed(level.cars[0]));
		Assert.Equal(0, level.train.speedBar.localScale.x);
		// After five seconds of braking the speed has held at zero, so this push counts as a new
		// start and the horn blinks a second time.
		Play(AccelerateFromBottom, "wait 1");
		Assert.Equal(2, Printed("Animation: HornButton plays blink"));
	}

	[Fact]
	public void J2_CarsFollowTheCircularTrackAndGoRound(){
		TrainLevel level = Train(0);
		// Setting the flag directly accelerates the train without the lever.
		level.train.accelrateTrain = true;
		Vector3 lastNode = level.track.nodes[level.track.nodes.Length - 1].position;
		List<TrainWayPointFollow> going = level.cars.Select(car => car.GetComponent<TrainWayPointFollow>()).ToList();
		// Holds the last node index seen for each car; it becomes -1 once that car has gone round.
		int[] passed = going.Select(follow => follow.currentNodeIndex).ToArray();
		RunUntil(() => {
			for(int i = 0; i < going.Count; i++){
				int now = going[i].currentNodeIndex;
				// Cars that have finished, or whose index has not changed since the last frame,
				// are skipped.
				if(passed[i] < 0 || now == passed[i]) continue;
				if(now == 0){
					// Round: the car reached the last node, and goes back to node 0.
					Assert.Equal(level.track.nodes.Length - 1, passed[i]);
					Assert.InRange((going[i].transform.position - lastNode).magnitude, 0, 2);
					passed[i] = -1;
				}
				else{
					// Nodes must be reached one at a time; a skipped node fails here.
					Assert.Equal(passed[i] + 1, now);
					passed[i] = now;
				}
			}
			return passed.All(p => p == -1);
		});
		// After the lap the engine is checked at node 3, near x 20 on the z = 0 line.
		RunUntil(() => going[0].currentNodeIndex == 3);
		Assert.InRange(going[0].transform.position.x, 18, 22);
		Assert.InRange(Math.Abs(going[0].transform.position.z), 0, 0.5f);

		// On a path that is not circular, the last node stays the target.
		level.track.isCircular = false;
		// Once isCircular is false, the engine reaches the last node and stays there for the next
		// five seconds.
		RunUntil(() => going[0].currentNodeIndex == level.track.nodes.Length - 1);
		Play("wait 5");
		Assert.Equal(level.track.nodes.Length - 1, going[0].currentNodeIndex);
		Assert.InRange((going[0].transform.position - lastNode).magnitude, 0, 2);
	}

	[Fact]
	public void J3_TheJunctionTakesTheTrainOntoTheBranch(){
		TrainLevel level = Train(0);
		level.train.accelrateTrain = true;
		// Past x 76 the track change button is active and blinks.
		RunUntil(() => level.cars[0].transform.position.x > 76);
		Assert.True(level.trackChangeButton.GetActive());
		Assert.Equal(1, Printed("Animation: TrackChangeButton plays blink"));
		// (640, 96) is the track change button.
		Play("down 640 96", "up");
		Assert.True(level.junction.EnablePath);
		RunUntil(() => level.cars[0].GetComponent<TrainWayPointFollow>().path == level.branch);
		foreach(GameObject car in level.cars){
			TrainWayPointFollow follow = car.GetComponent<TrainWayPointFollow>();
			Assert.Equal(level.branch, follow.path);
			Assert.Equal(level.branch.nodes[0], follow.objectToMoveTowards);
		}
		// EnablePath is back to false once the cars have moved onto the branch.
		Assert.False(level.junction.EnablePath);
	}

	[Fact]
	public void J3_OnlyAPressInTheZoneArmsTheJunctionAndOnlyOnce(){
		TrainLevel level = Train(0);
		Host.Frame(Level.FrameSeconds);
		level.trackChangeButton.SetActive(true);
		// The button is active, but the train is not yet in the zone, so the press does not arm
		// the junction.
		Play("down 640 96", "up");
		Assert.False(level.junction.EnablePath);

		// With no press the train passes, and the button stops once the last wagon leaves the zone.
		level.train.accelrateTrain = true;
		TrainWayPointFollow engine = level.cars[0].GetComponent<TrainWayPointFollow>();
		RunUntil(() => engine.transform.position.x > 76);
		Assert.True(level.trackChangeButton.GetActive());
		// cars[3] is the last wagon; the button goes off once it passes x 97.
		RunUntil(() => level.cars[3].transform.position.x > 97);
		Assert.False(level.trackChangeButton.GetActive());

		// Armed on the next lap to keep the train on the main track: the lap after, it passes unchanged.
		level.junction.newPath = level.track;
		level.junction.customStartNode = level.track.nodes[11].gameObject;
		RunUntil(() => engine.currentNodeIndex == 0);
		RunUntil(() => engine.transform.position.x > 76);
		Play("down 640 96", "up");
		RunUntil(() => engine.currentNodeIndex == 0);
		RunUntil(() => engine.transform.position.x > 104);
		// Over both laps the path changes only once, for the press made on the first of them.
		Assert.Equal(1, Printed("Path Changed For Object: Engine"));
	}

	[Fact]
	public void J4_StoppingAtTheLevelsStationCompletesIt(){
		TrainLevel level = Train(1);
		// Six and a half seconds of acceleration, then braking, stops the train at the station
		// that level 1 turns on.
		Play(Accelerate, "wait 6.5", Brake, "wait 10");
		Assert.True(level.stations[1].trainCheckedIn);
		Assert.False(level.stations[0].trainCheckedIn);
		Assert.Equal("Game Over", Application.loadedLevelName);
		// The result is saved, so the pref file holds GameOver set to LevelComplete.
		Assert.Contains("GameOver\tLevelComplete", File.ReadAllLines("PlayerPrefs.txt"));
		Assert.Equal(1, Printed("Ad banner hidden"));
	}

	[Fact]
	public void J4_LevelsPickTheirStationsAndALevelCanBeLost(){
		// The station numbers are one-based, hence the s + 1 below.
		int[][] active = { new[] { 2 }, new[] { 1, 2, 4, 6 }, new[] { 3, 5, 6 } };
		int[] levels = { 1, 9, 15 };
		for(int i = 0; i < levels.Length; i++){
			Host.Reset();
			TrainLevel level = Train(levels[i]);
			Host.Frame(Level.FrameSeconds);
			for(int s = 0; s < 6; s++){
				bool on = active[i].Contains(s + 1);
				Assert.Equal(on, level.stations[s].stationIsActive);
				Assert.Equal(on, level.stations[s].ways.activeSelf);
				Assert.Equal(on, level.stations[s].stop.activeSelf);
			}
		}

		// Level 0 has no station to reach: stopping never completes it. The stop checks in once.
		Host.Reset();
		Train(0);
		int checkIns = 0;
		Action checkIn = () => checkIns++;
		// The event is static, so the handler is removed again before the test goes on.
		CheckTrainState.TrainCheckedInAtStation += checkIn;
		Play(Accelerate, "wait 6.5", Brake, "wait 10");
		CheckTrainState.TrainCheckedInAtStation -= checkIn;
		Assert.Null(Application.loadedLevelName);
		Assert.Equal(1, checkIns);

		// Driving through the last station without stopping.
		Host.Reset();
		// The remove-ad pref is on only while the level is built and runs its first frame. The
		// count of hidden banners taken after construction must still be the count at the end.
		PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
		TrainLevel lost = Train(14);
		int hidden = Printed("Ad banner hidden");
		Host.Frame(Level.FrameSeconds);
		PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 0);
		lost.train.accelrateTrain = true;
		// The last wagon coming back near the origin means the train has driven past the last
		// station without stopping.
		RunUntil(() => lost.cars[3].transform.position.x < 1 && lost.cars[3].transform.position.z < 10);
		Assert.Equal(1, Printed("Game Over!!!!!!!!!!!!!!"));
		Assert.Equal(hidden, Printed("Ad banner hidden"));
	}

	[Fact]
	public void J5_TheJunctionIsOffInSomeLevels(){
		List<int> off = new List<int>();
		// Builds every level from 0 to 16 inclusive, each on a reset engine.
		for(int levelNumber = 0; levelNumber <= 16; levelNumber++){
			Host.Reset();
			TrainLevel level = Train(levelNumber);
			Host.Frame(Level.FrameSeconds);
			if(!level.junction.gameObject.activeSelf) off.Add(levelNumber);
		}
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 9, 10, 12, 15 }, off);
	}

	[Fact]
	public void J6_TheEngineShowsTheTrackNotices(){
		TrainLevel level = Train(0);
		level.train.accelrateTrain = true;
		RunUntil(() => level.cars[3].transform.position.x > 73);
		Assert.Equal(1, Printed("Animation: WayPointerDialog plays notice"));
		Assert.Equal(1, Printed("Animation: StopAtStationDialog plays notice"));
		Assert.Equal(1, Printed("Animation: CrossingAheadDialog plays notice"));
	}

	[Fact]
	public void J7_TheHudPausesSwitchesCamerasSoundsTheHornAndLights(){
		TrainLevel level = Train(0);
		Play(Pause, "wait 1");
		Assert.Equal(1, Printed("Animation: PauseDialog plays show"));
		Assert.Equal(0, Time.timeScale);
		Play(Pause);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Printed("Animation: PauseDialog plays hide"));
		Play(Pause, "wait 1");
		// Calling resumeGame directly also plays the hide animation and sets timeScale back to 1.
		level.handler.resumeGame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(2, Printed("Animation: PauseDialog plays hide"));

		// (640, 432) switches between the two cameras.
		Play("down 640 432", "up");
		Assert.False(level.cameras[0].activeSelf);
		Assert.True(level.cameras[1].activeSelf);
		// A second horn press within one second plays nothing; after three more seconds the horn
		// plays again.
		Play("down 736 96", "up", "wait 1", "down 736 96", "up");
		Assert.Equal(1, Printed("Sound: Camera2 plays horn"));
		Play("wait 3", "down 736 96", "up");
		Assert.Equal(2, Printed("Sound: Camera2 plays horn"));
		Play("down 640 432", "up");
		Assert.True(level.cameras[0].activeSelf);
		// (544, 432) turns the lights on and off.
		Play("down 544 432", "up");
		Assert.True(level.lights.activeSelf);
		Play("down 544 432", "up");
		Assert.False(level.lights.activeSelf);
	}

	[Fact]
	public void J8_AClickNeedsPressAndReleaseOnTheSameButton(){
		TrainLevel level = Train(0);
		// Holding the button down shrinks it to half its size and shows its second sprite.
		Play("down 736 432", "wait 0.5");
		Assert.Equal(0.5f, level.pauseButton.transform.localScale.x, 2);
		Assert.Equal(level.pauseButton.texture2, level.pauseButton.GetComponent<SpriteRenderer>().sprite);
		// Releasing away from the button is not a click, and the first sprite comes back.
		Play("move 400 240", "up");
		Assert.Equal(0, Printed("Animation: PauseDialog plays show"));
		Assert.Equal(level.pauseButton.texture1, level.pauseButton.GetComponent<SpriteRenderer>().sprite);
		Play(Pause);
		Assert.Equal(1, Printed("Animation: PauseDialog plays show"));
	}

	[Fact]
	public void J8_ButtonRules(){
		// A disabled button still clicks, but does not shrink.
		TrainLevel level = Train(0);
		Host.Frame(Level.FrameSeconds);
		// A disabled button still clicks, but it no longer shrinks while held.
		level.pauseButton.SetDisable(true);
		Play("down 736 432", "wait 0.5", "up");
		Assert.Equal(1, level.pauseButton.transform.localScale.x);
		Assert.Equal(1, Printed("Animation: PauseDialog plays show"));

		// On Android, by touch.
		Host.Reset();
		level = Train(0);
		// On Android the buttons read touches, so a Began touch followed by an Ended touch at the
		// same point is one click.
		Application.platform = RuntimePlatform.Android;
		Host.SetTouches(new Touch { position = new Vector2(736, 432), phase = TouchPhase.Began });
		Host.Frame(Level.FrameSeconds);
		Host.SetTouches(new Touch { position = new Vector2(736, 432), phase = TouchPhase.Ended });
		Host.Frame(Level.FrameSeconds);
		Assert.Equal(2, Printed("Animation: PauseDialog plays show"));

		// A BlinkingButton listens only while active.
		Host.Reset();
		level = Train(0);
		Host.Frame(Level.FrameSeconds);
		// Turning on the indicator alone does not make the button listen; only making the button
		// active does.
		GameObject.Find("JunctionIndicator").GetComponent<ChnagePathIndicator>().setIndicatorActive(true);
		Play("down 640 96", "up");
		Assert.False(level.junction.EnablePath);
		level.trackChangeButton.SetActive(true);
		Play("down 640 96", "up");
		Assert.True(level.junction.EnablePath);

		// Start rescales and moves a button for the screen.
		Host.Reset();
		Screen.width = 1600;
		Screen.height = 900;
		level = Train(0);
		Host.Frame(Level.FrameSeconds);
		// The expected scale and position follow from Start fitting the button to the 1600 x 900
		// screen.
		Assert.Equal(1.0667f, level.pauseButton.transform.localScale.x, 3);
		Assert.Equal(7.4667f, level.pauseButton.transform.localPosition.x, 3);
	}

	[Fact]
	public void J12_TheWheelMotorRunsEveryPhysicsStep(){
		TrainLevel level = Train(0);
		// One frame resets the brake torque to 0 and sets the motor torque to 50, and the test
		// counts the raycast and wheel rotation lines printed in that frame.
		level.wheel.brakeTorque = 30;
		Host.Frame(Level.FrameSeconds);
		Assert.Equal(50, level.wheel.motorTorque);
		Assert.Equal(0, level.wheel.brakeTorque);
		Assert.Equal(1, Printed("RayCasting For tyre: Wheel objectOnRayCasted: Tr_FShear1"));
		Assert.Equal(1, Printed("Changing Wheel Rotation for rightWheel"));
	}
}
