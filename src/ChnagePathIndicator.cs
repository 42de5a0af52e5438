/*
 * Lets the player arm a ChangePath switch: when the engine enters this trigger the scene's track
 * change button starts blinking, and a press during that window sets EnablePath on the linked
 * ChangePath. The window closes when the object named Boogie3 leaves the trigger.
 */
using UnityEngine;

public class ChnagePathIndicator : MonoBehaviour {

	public ChangePath pathToEnable;
	bool indicatorActive;

	private BlinkingButton changePathButton;

	// Use this for initialization
	void Start () {
		// Looked up by name, so the scene must hold an object called TrackChangeButton with a
		// BlinkingButton.
		changePathButton = GameObject.Find ("TrackChangeButton").GetComponent<BlinkingButton>();
		changePathButton.TouchDown_Click_Event += changePathPressed ;
	}

	public void setIndicatorActive(bool active_){
		indicatorActive = active_;
	}
	
	void onDisbale(){
		changePathButton.TouchDown_Click_Event -= changePathPressed ;
	}
	void changePathPressed(GameObject go){
		if (indicatorActive) {
			Debug.Log("Path is Changed");
			changePathButton.animateBlinking(false);
			pathToEnable.EnablePath = true;
		}

	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "Engine") {
			changePathButton.animateBlinking(true);
			indicatorActive = true;
		}
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.name == "Boogie3") {
			changePathButton.animateBlinking(false);
			indicatorActive = false;
		}
	}
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawCube(transform.position,transform.GetComponent<BoxCollider>().size);
		
	}
}
