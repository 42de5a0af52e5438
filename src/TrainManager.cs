/*
 * Each frame, turns the accelerate and decelerate flags into a speed that changes by 1 unit per
 * second between 0 and maximumSpeed. It shows speed/maximumSpeed as audio volume and speed-bar
 * width, and copies speed to every wagon's TrainWayPointFollow.
 */
using UnityEngine;
public class TrainManager : MonoBehaviour {
	
	public GameObject[] wagons;
	public float maximumSpeed = 10.0f;
	public CameraManager cameraManager;
	public AudioSource trainAudio;
	public GameObject lights;
	bool lightsOn = false;
	private float speed;
	public bool accelrateTrain;
	public bool deAccelrateTrain;
	public Transform speedBar;
	public GameObject hornButton;
	bool blinkAnimation = true;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		Accelrate(0);
	}
	
	void Accelrate(float factor = 0) {
		if (factor > 0.0f) {
			// Update always passes 0, so this branch is not reached from there.
			speed = factor * speed * Time.deltaTime;
		}else{
			if(accelrateTrain){
				deAccelrateTrain = false;
				speed = speed + 1.0f *Time.deltaTime;
				// The horn animation plays once per acceleration run and is rearmed only when
				// braking brings the speed down to zero.
				if(blinkAnimation){
					Debug.Log("Playing Horn Blink Animation");
					blinkAnimation = false;
					hornButton.animation.Play();
				}
				if (speed > maximumSpeed) {
					speed = maximumSpeed;
				}
			}
			else if(deAccelrateTrain){
				accelrateTrain = false;
				speed = speed - 1.0f *Time.deltaTime;
				if(speed < 0.0f){
					speed = 0.0f ;
					blinkAnimation = true; 
					Debug.Log("restting Horn Blink Animation");
				}
			}
				
			// A speed of 5 with the default maximum of 10 gives a volume of 0.5 and a bar x scale
			// of 0.5.
			float newVolume = speed / maximumSpeed;
			trainAudio.volume = newVolume;
			speedBar.localScale = new Vector3(newVolume, speedBar.localScale.y, speedBar.localScale.z);


		}		
		for (int i = 0; i < wagons.Length; i++) {
			wagons[i].GetComponent<TrainWayPointFollow>().speed = speed;

		}
	}
	public void toggleTrainLights(){
		if(lightsOn){
			lights.SetActive(false);
			lightsOn = false;
		}else{
			lights.SetActive(true);
			
			lightsOn = true;
		}
	}
}
