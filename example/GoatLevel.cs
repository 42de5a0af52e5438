/*
 * Builds every object with Level.Make and hands the ones that GamePlay and GoatCollisionScript
 * read straight to their fields, so no lookup by name is needed. HUD objects go under the root
 * that Level.Hud returns. Both dialogs are turned off before Level.Run first walks the HUD, so it
 * records them as hidden and prints them when they are shown.
 */
using UnityEngine;

/// <summary>
/// Builds the goat level in code, as loading its scene would: the goat at the origin, a row of
/// obstacles along X, the game's controller with its dialogs and buttons, and the time bar.
/// </summary>
public class GoatLevel {

	public GameObject goat, joyStick, pauseDialog, tutorialDialog;
	public GameObject[] obstacles;
	public GameTimer timer;

	public GoatLevel(){
		GameObject camera = Level.Make("MainCamera", null, 0, 5, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		goat = Level.Make("Goat", null, 0, 0, 0);
		goat.AddComponent<Goat>();
		goat.AddComponent<AudioSource>();
		GameObject body = Level.Make("GoatBody", goat, 0, 0, 0);
		Level.Box(body, 1, 1, 1, false);
		body.AddComponent<Rigidbody>();
		GoatCollisionScript collisions = body.AddComponent<GoatCollisionScript>();
		// The popup is its own root two units above the origin, not a child of the goat, so it
		// does not move with the goat.
		collisions.scoreObject = Level.Make("ScorePopup", null, 0, 2, 0);
		collisions.scoreObject.AddComponent<TextMesh>();

		// Each obstacle under a parent whose tag gives its score, named after its sound.
		string[,] kinds = { { "poles", "powerlinepole1" }, { "fence", "townFence_2_ends" }, { "animals", "hen" }, { "animals", "Cow" }, { "animals", "horse" }, { "vehical", "Tractor_02" }, { "ninjas", "man" }, { "barrel", "Barre" } };
		// There is one obstacle for each row of kinds, which makes eight here.
		obstacles = new GameObject[kinds.GetLength(0)];
		for(int i = 0; i < obstacles.Length; i++){
			// Groups stand five units apart along X starting at x = 5, so row 0 is at 5 and row 7
			// at 40, all ahead of the goat.
			GameObject group = Level.Make(kinds[i, 0], null, 5 * (i + 1), 0, 0);
			group.tag = kinds[i, 0];
			obstacles[i] = Level.Make(kinds[i, 1], group, 0, 0, 0);
			// Obstacle boxes have no Rigidbody, so contacts with them are reported only because
			// the goat body has one.
			obstacles[i].tag = "Hurdle";
			Level.Box(obstacles[i], 1, 1, 1, false);
		}

		GameObject hud = Level.Hud();
		GamePlay game = Level.Make("GamePlay", null, 0, 0, 0).AddComponent<GamePlay>();
		game.goat = goat;
		game.camera = camera;
		game.scoreObject = Level.Make("Score", hud, -6, 4, 0);
		game.scoreObject.AddComponent<ScoreScript>();
		joyStick = game.joyStick = Level.Make("JoyStick", hud, -6, -3, 0);
		joyStick.AddComponent<JoyStick>();
		timer = Level.Make("TimeBar", hud, 0, 4, 0).AddComponent<GameTimer>();
		game.timeObject = timer.gameObject;
		// HUD units become pixels at 48 per unit from the screen centre, so x = 7 gives 400 + 336
		// = 736.
		game.pauseButton = Level.Dialog("PauseButton", hud, 7, 4).gameObject;
		game.restartButton = Level.Dialog("RestartButton", hud, 5, 4).gameObject;
		game.mainMenuButton = Level.Dialog("MainMenuButton", hud, 3, 4).gameObject;
		pauseDialog = game.pauseDialouge = Level.Make("PauseDialog", hud, 0, 0, 0);
		game.resumeButton = Level.Dialog("ResumeButton", pauseDialog, 0, 0).gameObject;
		// It is turned off after its resume button is made, so the button starts hidden with it.
		pauseDialog.SetActive(false);
		tutorialDialog = game.tutorialDialouge = Level.Make("TutorialDialog", hud, 0, 2, 0);
		tutorialDialog.SetActive(false);

		game.goatHitSound = new AudioClip { name = "goat hit" };
		game.henSound = new AudioClip { name = "hen" };
		game.horseSound = new AudioClip { name = "horse" };
		game.cowSound = new AudioClip { name = "cow" };
		game.maleScream = new AudioClip { name = "scream" };
		game.metalHit = new AudioClip { name = "metal hit" };
		game.woodHit = new AudioClip { name = "wood hit" };
	}
}
