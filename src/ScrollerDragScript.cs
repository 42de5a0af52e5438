/*
 * Lets the player drag a lever up and down to set the selected train's throttle. Each frame,
 * Update fetches the TrainManager of trains.selectedTrain and raycasts each touch or the mouse.
 * When the hit collider is tagged Scroller, it forwards presses and drags to the handlers below. A
 * press stores a grab offset. Each drag then sets the train's accelerate or decelerate flag from
 * the lever's height against its starting height, and moves the lever within a clamped range.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ScrollerDragScript : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject cameraObject;
	private Camera cam;
	Vector3 originalPos;
	public TrainSelector trains;
	TrainManager trainManager;
	Rigidbody planeObjectRigidbody ;
	RaycastHit hit ;
	
	Ray myRay ;
	Ray ray;
	Touch touch ;
	int Platform;
	bool isScrollerSelected = false;
	float oldPositionY;
	float rotation_limit;
	// Use this for initialization
	void Start () {
		cam = (Camera)cameraObject.GetComponent("Camera");
		originalPos = transform.localPosition;
		oldPositionY = transform.position.y;
		rotation_limit = 500;
	}
	
	// Update is called once per frame
	void Update () {
		// With no selected train, the previous TrainManager stays in use.
		if(trains.selectedTrain != null){
			trainManager = trains.selectedTrain.GetComponent<TrainManager>();
		}
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{	
			for (int i = 0; i < Input.touchCount; i++) {
				
				touch = Input.GetTouch(i);
				ray = cam.ScreenPointToRay(touch.position);
				isScrollerSelected = false;
				// Any collider tagged Scroller counts, not only this one, and the ray has no
				// distance limit; Ended, Canceled and Stationary all reach an empty handler.
				if(Physics.Raycast (ray, out hit) && hit.collider != null && hit.collider.tag == "Scroller") {
					if (touch.phase == TouchPhase.Began) {
						OnMouseDownEvent(touch.position);
					}	
						
					if (touch.phase == TouchPhase.Moved) {
						OnMouseDragEvent(touch.position);					
					}
					if (touch.phase == TouchPhase.Ended ) {
						OnMouseEndedEvent(touch.position);
					}
					
					if( touch.phase == TouchPhase.Canceled ){
						OnMouseEndedEvent(touch.position);
					}
					
					if( touch.phase == TouchPhase.Stationary ){
						OnMouseEndedEvent(touch.position);
					}
					
				}
			}
		}
		else
		{
			ray = cam.ScreenPointToRay(Input.mousePosition);

			
			if(Physics.Raycast (ray, out hit) && hit.collider != null  && hit.collider.tag == "Scroller") {	
				if (Input.GetMouseButtonDown (0)) {	
					OnMouseDownEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
				}

				// This is also true on the press frame, so a drag step follows the offset capture
				// at once.
				if (Input.GetMouseButton (0)) {
					
					OnMouseDragEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));				
				}
				if (Input.GetMouseButtonUp (0)) {

					
					OnMouseEndedEvent(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
				}
			}
		}
	}
	void OnMouseDownEvent(Vector2 touch){
		// Uses a fixed screen x from Utils.getX(74) and a depth of 10, so only vertical pointer
		// motion matters; the offset keeps the lever from jumping to the pointer.
		offset = gameObject.transform.position - cam.ScreenToWorldPoint(new Vector3(Utils.getX(74), touch.y , 10));
	}
	public void Reset()
	{
		transform.localPosition = new Vector3(0.0f, 1.0f ,0.0f);
	}

	void OnMouseDragEvent(Vector2 touch){
		// With no train selected yet, the lever stays put.
		if(trainManager == null){
			return;
		}
		float breaking_factor = 1.6f;
		float accelration_factor = .3f;
		Vector3 currentScreenPoint = 
			new Vector3(Utils.getX(74), touch.y, 10);
		Vector3 currentPosition = cam.ScreenToWorldPoint(currentScreenPoint) + offset;
		oldPositionY = currentPosition.y;
		//if scroller is above its original position then speed up
		if(originalPos.y < transform.localPosition.y){
			trainManager.accelrateTrain = true;
			trainManager.deAccelrateTrain = false ;
			Debug.Log("Accelrating Train");
		}
		//else slow down decrease speed
		else if(originalPos.y > transform.localPosition.y){
			trainManager.accelrateTrain = false;
			trainManager.deAccelrateTrain = true;
			Debug.Log("Deaccelrating Train");
		}else{
			Debug.Log("do nothing");
			trainManager.accelrateTrain = false;
			trainManager.deAccelrateTrain = false ;			
		}
		transform.position = currentPosition;
		// Local y is held between 0.3 and 1.6, and local x and z are reset to 0; for example,
		// dragging to 2.0 leaves the lever at 1.6.
		float newPositionY = Mathf.Clamp(transform.localPosition.y, accelration_factor, breaking_factor);
		transform.localPosition = new Vector3(0,newPositionY,0);
		
	}
	
	void OnMouseEndedEvent(Vector3 touch){
	}
}
