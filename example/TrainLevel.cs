/*
 * Lays out the two PathWays first, because the cars and the junction take their nodes from them.
 * It then places the train, its cameras, the six station triggers, the pointer triggers along the
 * first straight, and the HUD. TrainManager, the stations, the junction and the HUD scripts get
 * their objects through fields set here. The lever is the exception: it finds the HUD camera by
 * name, so BuildHud must run after Level.Hud has made it. The public fields expose what a caller
 * may drive or inspect once the level is built.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the train level in code, as loading its scene would. The main track is a circular loop
/// round the rectangle (0, 0) - (120, 40) in X and Z, driven from x = 0 along z = 0 first; the train
/// stands on it at x = 12 to 21. Along that first straight: the way pointer at x = 28, station 1 at
/// 33-45, the stop pointer at 51, station 2 at 56-68, the crossing at 71, the junction's indicator
/// zone at 74-96 and the junction at 101, which takes the train onto a branch loop south of the track.
/// Stations 3 to 6 stand on the other sides; the sixth is the last.
/// </summary>
public class TrainLevel {

	public TrainManager train;
	public GameObject[] cars;
	public CheckTrainState[] stations = new CheckTrainState[6];
	public PathWay track, branch;
	public ChangePath junction;
	public GameObject lights;
	public GameObject[] cameras;
	public WheelCollider wheel;
	public DialogButton pauseButton;
	public BlinkingButton trackChangeButton;
	public GamePlay2DHandler handler;

	public TrainLevel(){
		List<Vector3> points = new List<Vector3>();
		// Main track node indices: 0 to 12 lie on z = 0 at x = 10i, 13 to 16 lie on x = 120, 17 to
		// 28 lie on z = 40, and 29 to 31 lie on x = 0, giving 32 nodes in all.
		for(int x = 0; x <= 120; x += 10) points.Add(new Vector3(x, 0, 0));
		for(int z = 10; z <= 40; z += 10) points.Add(new Vector3(120, 0, z));
		for(int x = 110; x >= 0; x -= 10) points.Add(new Vector3(x, 0, 40));
		for(int z = 30; z >= 10; z -= 10) points.Add(new Vector3(0, 0, z));
		track = Path("MainTrack", points.ToArray());
		// The branch has four nodes at negative z, leaving from x = 110 and coming back at x = 60.
		branch = Path("Branch", new Vector3(110, 0, -10), new Vector3(110, 0, -20), new Vector3(60, 0, -20), new Vector3(60, 0, -10));

		GameObject trainObject = Level.Make("Train", null, 0, 0, 0);
		trainObject.tag = "Train";
		train = trainObject.AddComponent<TrainManager>();
		train.trainAudio = trainObject.AddComponent<AudioSource>();
		string[] names = { "Engine", "Boogie1", "Boogie2", "Boogie3" };
		cars = new GameObject[names.Length];
		for(int i = 0; i < names.Length; i++){
			// The cars stand three units apart behind the engine: Engine at 21, Boogie1 at 18,
			// Boogie2 at 15 and Boogie3 at 12.
			float x = 21 - 3 * i;
			cars[i] = Level.Make(names[i], trainObject, x, 0, 0);
			Level.Box(cars[i], 1, 1, 1, false);
			cars[i].AddComponent<Rigidbody>();
			TrainWayPointFollow follow = cars[i].AddComponent<TrainWayPointFollow>();
			follow.path = track;
			follow.turnSpeed = 50;
			// On the first straight, node i sits at x = 10i, so floor(x / 10) + 1 is the next node
			// ahead. The engine at 21 aims at node 3 (x = 30), and Boogie3 at 12 aims at node 2 (x
			// = 20).
			follow.currentNodeIndex = (int)(x / 10) + 1;
			follow.objectToMoveTowards = track.nodes[follow.currentNodeIndex];
		}
		// Index 3 is the rear car, Boogie3.
		cars[3].tag = "lastWagon";
		train.wagons = cars;
		GameObject wheelObject = Level.Make("Wheel", cars[0], 0, -0.5f, 0);
		wheelObject.tag = "rightWheel";
		wheel = wheelObject.AddComponent<WheelCollider>();
		wheelObject.AddComponent<ConstantMotorTorque>().power = 50;
		// A separate root at the engine's starting x with only a box, so it does not follow the
		// train.
		Level.Box(Level.Make("Tr_FShear1", null, 21, -0.95f, 0.5f), 1, 0.2f, 0.4f, false);
		lights = Level.Make("Lights", null, 21, 1, 0);
		// The lights start off; train.lights gives TrainManager the object to switch.
		lights.SetActive(false);
		train.lights = lights;
		GameObject cameraRig = Level.Make("Cameras", null, 0, 0, 0);
		cameras = new[] { Level.Make("Camera1", cameraRig, 60, 30, -60), Level.Make("Camera2", cameraRig, 21, 3, -5) };
		foreach(GameObject camera in cameras){
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioSource>();
		}
		// Only the first camera starts active, which matches CameraManager's starting index of 0.
		cameras[1].SetActive(false);
		train.cameraManager = cameraRig.AddComponent<CameraManager>();
		train.cameraManager.cameras = cameras;

		GameObject objectives = Level.Make("Objectives", null, 0, 0, 0);
		// Each row holds x, z, box width along X and box depth along Z. Station 1 at x = 39 with
		// width 12 covers 33 to 45. Stations 3 and 6, on the east and west sides, are 4 by 12 so
		// they lie along Z.
		float[,] places = { { 39, 0, 12, 4 }, { 62, 0, 12, 4 }, { 120, 20, 4, 12 }, { 80, 40, 12, 4 }, { 40, 40, 12, 4 }, { 0, 20, 4, 12 } };
		for(int i = 0; i < stations.Length; i++){
			GameObject station = Level.Make("Station" + (i + 1), objectives, places[i, 0], 0, places[i, 1]);
			Level.Box(station, places[i, 2], 2, places[i, 3], true);
			stations[i] = station.AddComponent<CheckTrainState>();
			stations[i].ways = Level.Make("Ways", station, 0, 0, 0);
			stations[i].stop = Level.Make("Stop", station, 0, 0, 0);
			// Each station's Ways and Stop markers start hidden.
			stations[i].ways.SetActive(false);
			stations[i].stop.SetActive(false);
		}
		// Index 5 is station 6.
		stations[5].islastStation = true;
		objectives.AddComponent<Objectives>();

		// These pointers are triggers two units long in X. They report only when a car's box
		// overlaps them, since the cars carry the Rigidbody.
		Level.Box(Level.Make("StationWayPointer", null, 28, 0, 0), 2, 2, 4, true).gameObject.AddComponent<StationWayPointer>();
		Level.Box(Level.Make("StationStopPointer", null, 51, 0, 0), 2, 2, 4, true).gameObject.AddComponent<StationStopPointer>();
		Level.Box(Level.Make("CrossingAhead", null, 71, 0, 0), 2, 2, 4, true).gameObject.AddComponent<CrossingAheadScript>();
		GameObject junctionObject = Level.Make("Junction", null, 101, 0, 0);
		Level.Box(junctionObject, 2, 2, 4, true);
		junction = junctionObject.AddComponent<ChangePath>();
		junction.newPath = branch;
		// The train enters the branch at its node 0, which is (110, 0, -10).
		junction.customStartNode = branch.nodes[0].gameObject;
		GameObject indicator = Level.Make("JunctionIndicator", null, 85, 0, 0);
		// Centred at 85 and 22 units wide, the zone spans x = 74 to 96 and ends before the
		// junction at 101.
		Level.Box(indicator, 22, 2, 4, true);
		indicator.AddComponent<ChnagePathIndicator>().pathToEnable = junction;
		// Six empty placeholders at the origin, then the junction last at index 6.
		GameObject[] interChanges = new GameObject[7];
		for(int i = 0; i < 6; i++) interChanges[i] = Level.Make("InterChange" + i, null, 0, 0, 0);
		interChanges[6] = junctionObject;
		Level.Make("InterChanges", null, 0, 0, 0).AddComponent<InterChangeManager>().interChanges = interChanges;

		// BuildHud comes last because it reads train and its gameObject.
		BuildHud();
	}

	/// <summary>
	/// Screen pixels: the lever at (74, 144) drags between y = 110 and 173, the pause, camera and
	/// light buttons at (736, 432), (640, 432) and (544, 432), the horn at (736, 96) and the track
	/// change button at (640, 96).
	/// </summary>
	void BuildHud(){
		GameObject hud = Level.Hud();
		TrainSelector selector = Level.Make("TrainSelector", null, 0, 0, 0).AddComponent<TrainSelector>();
		selector.selectedTrain = train.gameObject;
		// (74 - 400) / 48 puts the base 326 pixels left of the centre. The lever sits one unit
		// above a base at y = -3, so it is at -2, which is 240 - 96 = 144 pixels.
		GameObject leverBase = Level.Make("LeverBase", hud, (74 - 400) / 48f, -3, 0);
		GameObject leverObject = Level.Make("Lever", leverBase, 0, 1, 0);
		leverObject.tag = "Scroller";
		Level.Box(leverObject, 1, 1, 1, false);
		ScrollerDragScript lever = leverObject.AddComponent<ScrollerDragScript>();
		// Found by name, so this relies on the camera that Level.Hud made a few lines above.
		lever.cameraObject = GameObject.Find("HUDCamera");
		lever.trains = selector;
		GameObject speedBar = Level.Make("SpeedBar", hud, 0, -4, 0);
		// The bar starts with a width of zero.
		speedBar.transform.localScale = new Vector3(0, 0.2f, 1);
		train.speedBar = speedBar.transform;

		GameObject trackChange = Level.Make("TrackChangeButton", hud, 5, -3, 0);
		Level.Box(trackChange, 1, 1, 1, false);
		Level.Animated(trackChange, Level.Clip("blink", 1));
		trackChangeButton = trackChange.AddComponent<BlinkingButton>();
		trackChangeButton.texture1 = new Sprite { name = "track change normal" };
		trackChangeButton.texture2 = new Sprite { name = "track change pressed" };
		trackChange.AddComponent<SpriteRenderer>().sprite = trackChangeButton.texture1;

		GameObject pauseDialog = Level.Make("PauseDialog", hud, 0, -1, 0);
		// The dialog's Animation has no clip of its own; the show and hide clips live on the
		// handler.
		Level.Animated(pauseDialog, null);
		handler = pauseDialog.AddComponent<GamePlay2DHandler>();
		// Level.Clip puts the event at the clip's end, so PauseGame reaches the dialog's scripts
		// 0.5 seconds after the show clip starts.
		handler.showAnimation = Level.Clip("show", 0.5f, "PauseGame");
		handler.hideAnimation = Level.Clip("hide", 0.5f);
		handler.hornClip = new AudioClip { name = "horn" };
		handler.trains = selector;
		// The three notices stack at y = 2, 1 and 0, and each has a two-second clip.
		handler.wayPointerDialouge = Notice("WayPointerDialog", hud, 2);
		handler.stopAtStationDialouge = Notice("StopAtStationDialog", hud, 1);
		handler.crossingAheadDialouge = Notice("CrossingAheadDialog", hud, 0);
		handler.pauseDialouge = pauseDialog;
		// One button is stored in both the level and the handler.
		pauseButton = handler.pauseButton = Level.Dialog("PauseButton", hud, 7, 4);
		handler.cameraButton = Level.Dialog("CameraButton", hud, 5, 4);
		handler.lightButton = Level.Dialog("LightButton", hud, 3, 4);
		// HUD position (7, -3) is 736, 96 in pixels.
		handler.HornButton = Level.Dialog("HornButton", hud, 7, -3);
		Level.Animated(handler.HornButton.gameObject, Level.Clip("blink", 1));
		train.hornButton = handler.HornButton.gameObject;
	}

	/// <summary>
	/// Makes a HUD object at x = 0 with a two-second clip named notice.
	/// </summary>
	static GameObject Notice(string name, GameObject hud, float y){
		GameObject notice = Level.Make(name, hud, 0, y, 0);
		Level.Animated(notice, Level.Clip("notice", 2));
		return notice;
	}

	/// <summary>A circular path through the points.</summary>
	static PathWay Path(string name, params Vector3[] points){
		GameObject pathObject = Level.Make(name, null, 0, 0, 0);
		PathWay path = pathObject.AddComponent<PathWay>();
		path.isCircular = true;
		path.nodes = new Transform[points.Length];
		for(int i = 0; i < points.Length; i++){
			// Nodes are named after the path with their index, for example MainTrack0 to
			// MainTrack31.
			path.nodes[i] = Level.Make(name + i, pathObject, points[i].x, points[i].y, points[i].z).transform;
		}
		return path;
	}
}
