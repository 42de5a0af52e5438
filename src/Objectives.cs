/*
 * Sets and checks the level's station goals. Start rebuilds stations from this object's children
 * in hierarchy order, then activates the stations listed for the stored level as last stations.
 * Update ends the level once every active station reports trainCheckedIn, saving LevelComplete
 * under GameOver and loading the Game Over scene; level 0 activates nothing and never completes
 * here.
 */
using UnityEngine;

public class Objectives : MonoBehaviour {

	public GameObject[] stations;
	bool gameEnded ;
	// Use this for initialization

	void Start () {
		CheckTrainState.TrainCheckedInAtStation += TrainAtStationTrigger;
		// Replaces any inspector-assigned array, so station numbers follow child order.
		stations = new GameObject[gameObject.transform.childCount];
		for(int  i = 0 ; i < gameObject.transform.childCount; i++){
			stations[i] = gameObject.transform.GetChild(i).gameObject;
		}
		int level = PlayerPrefs.GetInt("Level");
		Debug.Log ("Selected Level:"+level);
		setObjectivesForLevel (level);


		// Hides the ad banner when the remove-ads preference reads 0, which is also the value for
		// a missing key.
		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs) == 0) {
			MoPubAds.hideBanner();
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (!gameEnded) {
			int level = PlayerPrefs.GetInt ("Level");

			bool _gameEnded = true;
			// Any active station without a check-in keeps the level running; inactive stations are
			// ignored.
			for (int i = 0; i < stations.Length; i++) {
				if (stations [i].GetComponent<CheckTrainState> ().stationIsActive && !stations [i].GetComponent<CheckTrainState> ().trainCheckedIn) {
					_gameEnded = false;
				}
			}

			if (_gameEnded && level>0 ) {
				Debug.Log ("At Ending Level Selected Level:" + level);
				// Set before LevelComplete so the scene load is requested only once.
				gameEnded = true;
				LevelComplete ();
			}
		}
	}

	void OnDestroy(){
		CheckTrainState.TrainCheckedInAtStation -= TrainAtStationTrigger;
	}

	void TrainAtStationTrigger(){
		Debug.Log ("TrainAtStationTrigger event triggered");
	}

	void LevelComplete(){
		Debug.Log ("LevelCompleted");
		PlayerPrefs.SetString ("GameOver", "LevelComplete");
		PlayerPrefs.Save ();
		Application.LoadLevel ("Game Over");
	}

	void activateStationAsLastStation(int stationNumber){
		// Station numbers are 1-based: stationNumber 2 maps to stations[1], the second child.
		setStationActiveAsLast (stations [stationNumber - 1]);
	}

	void activateStation(int stationNumber){
		setStationActive (stations [stationNumber - 1]);
	}

	void setStationActive(GameObject station){
		station.GetComponent<CheckTrainState> ().setStationActive (true);
	}

	void setStationActiveAsLast(GameObject station){
		// Enables the station's ways object and then its stop object.
		station.GetComponent<CheckTrainState> ().setStationActive (true);
		station.GetComponent<CheckTrainState> ().setAsLastStation (true);
	}

	/// <summary>
	/// Each listed level uses activateStationAsLastStation, so every goal station also gets its
	/// stop object; levels that reach station 6 need at least six children.
	/// </summary>
	void setObjectivesForLevel(int level){
		switch (level) {
		case 0:

			break;
		case 1:

			activateStationAsLastStation (2);

			break;
		case 2:
			
			activateStationAsLastStation (3);
			break;
		case 3:
			activateStationAsLastStation (2);
			activateStationAsLastStation (3);
			activateStationAsLastStation (4);
			break;
		case 4:
			activateStationAsLastStation (3);
			activateStationAsLastStation(5);
			break;
		case 5:
			activateStationAsLastStation (2);
			activateStationAsLastStation (4);
			break;
		case 6:
			activateStationAsLastStation (5);
			activateStationAsLastStation (3);
			activateStationAsLastStation (4);
			break;
		case 7:
			activateStationAsLastStation (4);
			activateStationAsLastStation (2);
			activateStationAsLastStation (3);
			break;
		case 8:
			activateStationAsLastStation (5);
			activateStationAsLastStation (2);
			activateStationAsLastStation(6);
			break;
		case 9:
			activateStationAsLastStation (6);
			activateStationAsLastStation (1);
			activateStationAsLastStation (2);
			activateStationAsLastStation (4);
			break;
		case 10:
			activateStationAsLastStation (3);
			activateStationAsLastStation (6);
			activateStationAsLastStation(2);
			break;
		case 11:
			activateStationAsLastStation (4);
			activateStationAsLastStation (1);
			activateStationAsLastStation (2);
			activateStationAsLastStation(5);
			break;
		case 12:
			activateStationAsLastStation (3);
			activateStationAsLastStation (6);
			activateStationAsLastStation(2);
			break;
		case 13:
			activateStationAsLastStation (4);
			activateStationAsLastStation (1);
			activateStationAsLastStation (2);
			activateStationAsLastStation(5);
			break;
		case 14:
			activateStationAsLastStation (5);
			activateStationAsLastStation (4);
			activateStationAsLastStation(1);
			activateStationAsLastStation(6);
			break;
		case 15:
			activateStationAsLastStation (6);
			activateStationAsLastStation (5);
			activateStationAsLastStation(3);
			break;
		default:
			break;
		}
	}
}
