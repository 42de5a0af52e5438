/*
 * Tracks whether a train stops at this station. A train registers when any of its parts enters the
 * trigger; Update then waits until its first wagon's speed drops to zero or below, marks the
 * station checked in and raises the static TrainCheckedInAtStation event once per arrival. When
 * the last wagon leaves a last station without a check-in, it logs game over. Objectives switches
 * stations on through setStationActive and setAsLastStation.
 */
using UnityEngine;

public class CheckTrainState : MonoBehaviour {

	public GameObject ways;
	public GameObject stop;
	public bool stationIsActive;
	public bool islastStation;

	/// <summary>
	/// Set by Update or OnTriggerStay and read by Objectives to decide level completion.
	/// </summary>
	public bool trainCheckedIn;
	private GameObject trainAtStation;

	public static event System.Action TrainCheckedInAtStation;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (trainAtStation != null && trainAtStation.GetComponent<TrainManager> ().wagons [0].GetComponent<TrainWayPointFollow> ().speed <= 0.0f) {
			Debug.Log("Train Successfully Checkin at "+gameObject.name);
			trainCheckedIn = true;
			if(TrainCheckedInAtStation != null){
			
				TrainCheckedInAtStation() ;
			}
			// Checked in once per arrival.
			trainAtStation = null;
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		Debug.Log("Object Entered "+gameObject.name + "'s trigger: "+collider.gameObject.name);

		// The train is the collider's parent, recognised by its Train tag.
		GameObject currentTrainObject = collider.gameObject.transform.parent.gameObject;
		if(currentTrainObject.tag == "Train"){
		
			trainAtStation = currentTrainObject;
		}
		
	}

	void OnTriggerStay(Collider collider)
	{

		GameObject currentTrainObject = collider.gameObject.transform.parent.gameObject;
		if(currentTrainObject.tag == "Train"){
			
			if(collider.gameObject.name == "Engine"){
				// Marks check-in while the stopped engine sits in the trigger but, unlike Update,
				// raises no event.
				if (collider.gameObject.GetComponent<TrainWayPointFollow> ().speed <= 0.0f) {
					Debug.Log ("Train Successfully Checkin at " + gameObject.name);
						trainCheckedIn = true;
				}
			}
		}

	}

	void OnTriggerExit(Collider collider)
	{
		Debug.Log("Object Exited "+gameObject.name + "'s trigger: "+collider.gameObject.name);

		GameObject currentTrainObject = collider.gameObject.transform.parent.gameObject;
		if(currentTrainObject.tag == "Train"){
			if(collider.gameObject.tag == "lastWagon" && trainCheckedIn != true && islastStation){
			
				Debug.Log ("Game Over!!!!!!!!!!!!!!");
			}
			// The train has left once its last wagon is out.
			if(collider.gameObject.tag == "lastWagon"){
				trainAtStation = null;
			}
		}
	}


	public void setStationActive(bool state){

		stationIsActive = state;
		activateWays(stationIsActive);
	}

	public void setAsLastStation(bool state){
		stop.SetActive (state);
	}

	void activateWays(bool shouldActivate){
	
		ways.SetActive (shouldActivate);
	}
}
