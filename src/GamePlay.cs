/*
 * Runs the goat gameplay scene: on Start it subscribes to the static goat collision event and to
 * the pause, restart, resume and main menu buttons, caches two audio sources and shows the
 * first-run tutorial. Each collision plays a generic hit on the camera's source and, when the hit
 * object's name is known, a matching sound on the goat's source. Pausing only disables the
 * joystick and shows the dialog; it does not touch Time.timeScale.
 */
using UnityEngine;
using System.Timers;

public class GamePlay : MonoBehaviour {

	public GameObject goat;
	public GameObject scoreObject;
	public GameObject timeObject;
	public GameObject joyStick;
	public GameObject pauseButton;
	public GameObject pauseDialouge;
	public GameObject tutorialDialouge;
	public GameObject camera;
	public GameObject restartButton;
	public GameObject resumeButton;
	public GameObject mainMenuButton;

	public AudioClip goatHitSound;
	public AudioClip henSound;
	public AudioClip horseSound;
	public AudioClip cowSound;
	public AudioClip maleScream;
	public AudioClip metalHit;
	public AudioClip woodHit;

	private AudioSource mainAudioSource;
	private AudioSource secondaryAudioSource;

	/// <summary>
	/// Toggled only by pauseGame and resumeGame; pauseButtonAction reads it to choose between them.
	/// </summary>
	private bool gamePaused = false;

	private enum CollisionObjectType
	{
		livingObjects,
		poles,
		fences,
		vehicals,
		animals


	}

	// Use this for initialization
	void Start () {
	
		GoatCollisionScript.GoatCollisionWithObjectType_ += goatCollidedWithObjectType;
		pauseButton.GetComponent<DialogButton>().TouchDown_Click_Event += pauseButtonAction;
		// Generic hit sounds go to the camera's source and object-specific sounds to the goat's,
		// so both can play together.
		mainAudioSource = camera.GetComponent<AudioSource>();
		secondaryAudioSource = goat.GetComponent<AudioSource>();
		restartButton.GetComponent<DialogButton>().TouchDown_Click_Event += restartButtonAction;
		resumeButton.GetComponent<DialogButton>().TouchDown_Click_Event += resumeButtonAction;
		mainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += mainMenuButtonAction;
		checkTutorialOnGamePlayStart ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void goatCollidedWithObjectType(GameObject collisionObject){

		Debug.Log ("Game Play Goat Collision with object :" + collisionObject.transform.parent.tag);
		mainAudioSource.clip = goatHitSound;
		mainAudioSource.PlayOneShot (goatHitSound);
		AudioClip clip = returnClipForCollisionObject (collisionObject);
		if (clip != null) {
			secondaryAudioSource.PlayOneShot (clip, 1.0f);	
		}
	}

	void checkTutorialOnGamePlayStart(){

		// A missing key reads as 0, so the tutorial shows on the first run; storing 1 skips it
		// afterwards, and the dialog is destroyed after 5 seconds.
		if (PlayerPrefs.GetInt ("tutorial") != 1) {
			tutorialDialouge.SetActive(true);
			Destroy(tutorialDialouge,5.0f);
			PlayerPrefs.SetInt ("tutorial",1);
			PlayerPrefs.Save ();

		}
	}

	void pauseButtonAction(GameObject obj){
	
		if (gamePaused) {
			resumeGame ();
				
		} else {
			pauseGame();
		}
	}

	void pauseGame(){
		joyStick.GetComponent<JoyStick> ().joystickEnabled = false;
		pauseDialouge.SetActive(true);
		gamePaused = true;
	}

	void resumeGame(){
		
		joyStick.GetComponent<JoyStick> ().joystickEnabled = true;
		pauseDialouge.SetActive(false);
		gamePaused = false;
	}

	CollisionObjectType getObjectType(GameObject checkObject){
	
		// Tags not listed below, including differently cased ones, fall back to poles.
		CollisionObjectType objectType = CollisionObjectType.poles;
		string parentTag = checkObject.transform.parent.tag;
		switch (parentTag) {
		
			case "Poles":
				objectType = CollisionObjectType.poles;
				break;

			case "Fence":
				objectType = CollisionObjectType.fences;
				break;

			case "Living":
				objectType = CollisionObjectType.livingObjects;
				break;

			case "Vehicals":
				objectType = CollisionObjectType.vehicals;
				break;

			case "animal":
				objectType = CollisionObjectType.animals;
				break;

		}

		return objectType;
	}

	int getScore(){
	
		return scoreObject.GetComponent<ScoreScript> ().score;
	}

	/// <summary>
	/// Matches the object's own name, not its parent's tag; for example a hit on Tractor_02 returns
	/// metalHit, while an unlisted name returns null and only the generic hit sound plays.
	/// </summary>
	AudioClip returnClipForCollisionObject(GameObject obj){

		string objName = obj.transform.name;

		AudioClip hitSound = null;

		switch (objName) {
		case "hen":
			hitSound = henSound;
			break;

		case "Cow":
			hitSound = cowSound;
			break;

		case "horse":
			hitSound = horseSound;
			break;

		case "townFence_2_ends":
		case "cart_small_with_wheels":
		case "Wagon":
		case "Barre":
		case "powerlinepole1":
		case "powerlinepole2":
		case "powerlinepole3":
		case "telephonepole_prp":
			hitSound = woodHit;
			break;

		case "Tractor_02":
			hitSound = metalHit;
			break;

		case "man":
			hitSound = maleScream;
			break;
			
		}

		return hitSound;

	}

	void restartButtonAction(GameObject obj){

		Application.LoadLevel("Env1");

	}
	void resumeButtonAction(GameObject obj){
		
		// Reuses the toggle, so pressing resume while paused resumes; the null argument is never
		// read.
		pauseButtonAction (null);
		
	}

	void mainMenuButtonAction(GameObject obj){
		
		Application.LoadLevel("Main Menu");
		
	}

	void OnDisable(){
	
		// The event is static, so without this the destroyed component would stay subscribed.
		GoatCollisionScript.GoatCollisionWithObjectType_ -= goatCollidedWithObjectType;
	}
}
