/*
 * Raises the static ShowWayPointerNotification when a collider on an object named Engine enters
 * this trigger; because the event is static, one subscription hears every station.
 */
using UnityEngine;
using System;

public class StationWayPointer : MonoBehaviour {
	public static event Action ShowWayPointerNotification;
	void OnTriggerEnter(Collider collider){
		Debug.Log("Object Entered " + this.gameObject.name + "'s trigger: " + collider.gameObject.name);
		if( collider.gameObject.name == "Engine" ){
			if(ShowWayPointerNotification !=null)
			{
				ShowWayPointerNotification();
			}
		}
	}
	
	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawCube( this.transform.position,	this.transform.GetComponent<BoxCollider>().size);
	}
}
