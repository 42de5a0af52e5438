/*
 * Drives the train scene's HUD: it plays notification animations when station, stop and crossing
 * events fire, and routes the pause, camera, horn and light buttons to the selected train's
 * TrainManager. Pausing is split: the pause button only plays the show animation, while PauseGame
 * sets Time.timeScale to zero and the flag; resuming restores timeScale and plays the hide clip.
 * The horn has a three-second cooldown counted in Update.
 */
using UnityEngine;


public class GamePlay2DHandler : MonoBehaviour {

	public GameObject wayPointerDialouge;
	public GameObject stopAtStationDialouge;
	public GameObject crossingAheadDialouge;
	public AudioClip hornClip;
	public TrainSelector trains;

	public GameObject pauseDialouge;
	public DialogButton pauseButton;
	public DialogButton cameraButton;
	public DialogButton lightButton;
	public DialogButton HornButton;

	public AnimationClip showAnimation;
	public AnimationClip hideAnimation;

	bool isLightOn = false;

	bool gamePaused = false;

	/// <summary>
	/// Horn cooldown in seconds, counted down by Update while shouldplayHorn is false.
	/// </summary>
	float timer = 3.0f;
	bool timerEnabled = false;

	bool shouldplayHorn = true;
	// Use this for initialization
	void Start () {
		StationWayPointer.ShowWayPointerNotification += showWayPointer;
		StationStopPointer.ShowStopAtStationNotification += showStopDialouge;
		CrossingAheadScript.ShowCrossingAheadNotification += showCrossingDialouge;
		pauseButton.TouchDown_Click_Event +=pauseButtonClicked;
		cameraButton.TouchDown_Click_Event += cameraButtonAction;
		HornButton.TouchDown_Click_Event += hornButtonAction;
		lightButton.TouchDown_Click_Event += lightButtonAction;
	}
	
	// Update is called once per frame
	void Update () {

		if (!shouldplayHorn) {
		
			// Time.deltaTime is scaled, so the cooldown stops while Time.timeScale is zero; with
			// 0.02-second frames it takes about 150 frames to drop below zero.
			timer -= Time.deltaTime;
			if(timer < 0 ){
				timer = 3.0f;
				shouldplayHorn = true;
			}
		}
	}

	void showWayPointer() {
		Debug.Log ("Show Waypointer Dialoug");
		wayPointerDialouge.GetComponent<Animation>().Play ();
	}

	void showStopDialouge() {
		Debug.Log ("Show showStopDialouge Dialoug");
		stopAtStationDialouge.GetComponent<Animation>().Play ();
	}

	void showCrossingDialouge(GameObject obj) {
		Debug.Log ("Show showCrossingDialouge Dialoug");
		crossingAheadDialouge.GetComponent<Animation>().Play ();
	}


	void pauseButtonClicked(GameObject go){
		
		if (gamePaused) {
			Time.timeScale = 1.0f;
			pauseDialouge.GetComponent<Animation>().clip = hideAnimation;
			pauseDialouge.GetComponent<Animation>().Play();
			gamePaused = false;
	
		} else {
			// Not paused yet: only the show animation plays here; timeScale and gamePaused change
			// when PauseGame is called.
			pauseDialouge.GetComponent<Animation>().clip = showAnimation;
			pauseDialouge.GetComponent<Animation>().Play();

		}
	}

	public void PauseGame()
	{
		Time.timeScale = 0.0f;
		gamePaused = true;
	}

	public void resumeGame()
	{
		Time.timeScale = 1.0f;
		pauseDialouge.GetComponent<Animation>().clip = hideAnimation;
		pauseDialouge.GetComponent<Animation>().Play();
		gamePaused = false;
	}

	// Button action
	void cameraButtonAction(GameObject obj){
	
		Debug.Log ("Changin Camera");	
		trains.selectedTrain.GetComponent<TrainManager> ().cameraManager.changeCamera ();
	}

	void hornButtonAction(GameObject obj){

		Debug.Log ("Playing Horn");	
		AudioSource source = trains.selectedTrain.GetComponent<TrainManager> ().cameraManager.getCameraObject ().GetComponent<AudioSource> ();
		// Plays only when the camera's source is silent and the cooldown has expired.
		if (!source.isPlaying && shouldplayHorn) {
			shouldplayHorn = false;
			source.PlayOneShot (hornClip);
		}

	}

	void lightButtonAction(GameObject obj){

		trains.selectedTrain.GetComponent<TrainManager> ().toggleTrainLights ();
	}


	void OnDisable()
	{
		// Only the static notification events are removed; the button events live on the buttons'
		// own objects.
		StationWayPointer.ShowWayPointerNotification -= showWayPointer;
		StationStopPointer.ShowStopAtStationNotification -= showStopDialouge;
		CrossingAheadScript.ShowCrossingAheadNotification -= showCrossingDialouge;
	}
}
