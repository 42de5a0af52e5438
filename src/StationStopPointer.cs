using UnityEngine;
using System;

public class StationStopPointer : MonoBehaviour {
	/// <summary>
	/// Static, so one subscriber hears every stop pointer; raised when the engine enters.
	/// </summary>
	public static event Action ShowStopAtStationNotification;
	void OnTriggerEnter(Collider collider){
		if( collider.gameObject.name == "Engine" ){
			if(ShowStopAtStationNotification != null)
			{
				ShowStopAtStationNotification();
			}
		}
	}
}
