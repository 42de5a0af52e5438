using UnityEngine;
using System;

public class CrossingAheadScript : MonoBehaviour {
	/// <summary>
	/// Static, so one subscriber hears every crossing; raised with this crossing's object when the
	/// engine enters.
	/// </summary>
	public static event Action<GameObject> ShowCrossingAheadNotification;
	void OnTriggerEnter(Collider collider){
		if( collider.gameObject.name == "Engine" ){
			if(ShowCrossingAheadNotification != null)
			{
				ShowCrossingAheadNotification(gameObject);
			}
		}
	}
}
