using UnityEngine;

/// <summary>
/// Switches between a train's cameras. The first camera is the active one at the start.
/// </summary>
public class CameraManager : MonoBehaviour {

	public GameObject[] cameras;
	int currentCamera = 0;

	/// <summary>
	/// Turns the active camera off and the next one on, going back to the first after the last.
	/// </summary>
	public void changeCamera(){
		cameras[currentCamera].SetActive(false);
		currentCamera = (currentCamera + 1) % cameras.Length;
		cameras[currentCamera].SetActive(true);
	}

	public GameObject getCameraObject(){
		return cameras[currentCamera];
	}
}
