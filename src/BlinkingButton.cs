/*
 * Turns a sprite object into a button that shrinks with an elastic tween while pressed and raises
 * TouchDown_Click_Event when released over itself. Start finds a camera, optionally adapts scale
 * and position to the screen shape, then caches the base scale that all press and release tweens
 * use. Update reads touches on Android and mouse button 0 elsewhere, but only while isActive is
 * set. It starts false, so SetActive or animateBlinking must turn it on.
 */
using UnityEngine;
using System;

public class BlinkingButton : MonoBehaviour
{
	public Sprite texture1;
	public Sprite texture2;
	private bool isTouchDown = false;
	public bool hasTexture = false;
	/// <summary>
	/// Gates all input handling in Update; animateBlinking sets and clears it together with the
	/// animation.
	/// </summary>
	private bool isActive = false;
	private bool disabled = false;
	public float offsetX = 0.5f;
	public float offsetY = 0.5f;
	private SpriteRenderer render; 
	public Camera	cam;
	public bool MultiresPosition = true;
	public bool MultiresScale = true;
	private Transform	selected;
	/// <summary>
	/// Base scale read in Start. A press tweens to px - offsetX by py - offsetY and a release
	/// tweens back to px by py; with the default offsets and a base scale of 1, a press shrinks the
	/// button to 0.5.
	/// </summary>
	private float px;
	private float py;
	public int Tagging;
	public int DefaultScreenHeight = 480;
	public int DefaultScreenWidth = 800;
	public bool maintainAspectRation;

	public event Action<GameObject> TouchDown_Click_Event;  // this just announce the event that some object was clicked. 
	// the subscribed part will be the ones deciding what to do, simple!

	void Start ()
	{
		if (cam == null) {
			cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}
		
		if (MultiresScale && MultiresPosition) { // scale and repositioning
			makeMultiresolution(true, true);
		}
		else if (MultiresPosition) { // position only
			makeMultiresolution(false, true);
		}
		else if (MultiresScale) { // scale only
			makeMultiresolution(true, false);
		}

		// Read after makeMultiresolution so that releases restore the adjusted scale, not the
		// authored one.
		px = transform.localScale.x;
		py = transform.localScale.y;
		//Get the SpriteRender component
		render = gameObject.GetComponent<SpriteRenderer>();
	}

	public void SetActive(bool s){
		isActive = s;
	}
	
	public bool GetActive(){
		return isActive;
	}
	public void SetDisable(bool s){
		disabled = s;
	}
	
	public bool isDisabled(){
		return disabled;
	}
	
	// Normal Image 
	public void Normal(){
		if(hasTexture){
			render.sprite = texture1;
		}
	}

	// Blink/Selected image
	public void Selected(){
		if(hasTexture){
			render.sprite = texture2;
		}
	}

	void Update ()
	{
		if(isActive){
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			Vector2 mousePos = new Vector2(Input.mousePosition.x ,Screen.height - Input.mousePosition.y );
			
			if (Application.platform == RuntimePlatform.Android) {
				for (int i = 0; i < Input.touchCount; i++) {
					
					Touch touch = Input.GetTouch(i);		
					ray = cam.ScreenPointToRay (touch.position);
					// The ray is limited to 100 units and must hit this object's own collider. A
					// disabled button still records the press, only without sprite or scale
					// feedback.
					if (touch.phase == TouchPhase.Began && Physics.Raycast (ray, out hit, 100) && hit.collider.transform == transform) {
						selected = transform;
						isTouchDown = true;
						if(!disabled){
							if(hasTexture){
								render.sprite = texture2;
							}
							iTween.ScaleTo(this.gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
						}
					}
					
					if (touch.phase == TouchPhase.Moved && selected && !disabled) {
						if (Physics.Raycast (ray, out hit, 100) && selected == hit.collider.transform) {
							if(isTouchDown){
								if(hasTexture){
									render.sprite = texture2;
								}
								iTween.ScaleTo(this.gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}
							else{
								iTween.ScaleTo(this.gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							}
						}
					} else if (touch.phase == TouchPhase.Ended && selected) {
						// Any touch that ends while selected is set releases the button, not just
						// the touch that pressed it.
						if(isTouchDown){
							isTouchDown = false;
							if(!disabled){
								iTween.ScaleTo(this.gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
								if(hasTexture){
									render.sprite = texture1;
								}
							}
						}
						// The click fires only if the release point still hits the pressed object,
						// so sliding off before letting go cancels it; disabled is not checked
						// here.
						if (Physics.Raycast (ray, out hit, 100) && TouchDown_Click_Event != null && (selected == hit.collider.transform)) {
							TouchDown_Click_Event(this.gameObject);
						}
						selected = null;
					}
				}
			}
			else {
				// On the press frame GetMouseButton is also true, so the hold branch below runs in
				// that same frame.
				if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out hit, 100) && hit.collider.transform == transform) {
					selected = transform;
					isTouchDown = true;
					if(!disabled){
						if(hasTexture){
							render.sprite = texture2;
						}
						iTween.ScaleTo(this.gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					}
				}
				
				if (Input.GetMouseButton (0) && selected && !disabled) {												
					if (Physics.Raycast (ray, out hit, 100) && selected == hit.collider.transform) {
						if(isTouchDown){
							if(hasTexture){
								render.sprite = texture2;
							}
							iTween.ScaleTo(this.gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
						}
						else{
							iTween.ScaleTo(this.gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
						}
					}
				} else if (Input.GetMouseButtonUp (0) && selected) {
					if(isTouchDown){
						isTouchDown = false;
						if(!disabled){
							iTween.ScaleTo(this.gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
							if(hasTexture){
								render.sprite = texture1;
							}
						}
					}
					if (Physics.Raycast (ray, out hit, 100) && TouchDown_Click_Event != null && (selected == hit.collider.transform)) {
						TouchDown_Click_Event(this.gameObject);
					}
					selected = null;
				}
			}
		}
	}	
	
	/// <summary>
	/// Screen rectangle in GUI coordinates, with y measured from the top: the object's screen point
	/// minus half the Utils-converted sprite rect, sized by the converted textureRect.
	/// </summary>
	Rect createRect ()
	{
		return new Rect (cam.WorldToScreenPoint (transform.position).x - Utils.getX (render.sprite.rect.width) / 2, Screen.height - cam.WorldToScreenPoint (transform.position).y - Utils.getY (render.sprite.rect.height) / 2, Utils.getX (render.sprite.textureRect.width), Utils.getY (render.sprite.textureRect.height));
	}

	/// <summary>
	/// Stretches by the current aspect over the default aspect. Defaults of 800 by 480 on a 1280 by
	/// 720 screen give 480/800 × 1280/720 ≈ 1.067, so an x scale of 2 becomes about 2.13. The
	/// parameters hide the same-named fields, so only the passed values decide what changes.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale, bool MultiresPosition){
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		// old scale
		float oldScaleX = transform.localScale.x;
		float oldScaleY = transform.localScale.y;
		
		// scaled with screenWidth
		float newScaleXWidth = (oldScaleX * DefaultScreenHeight / DefaultScreenWidth) * (screenWidth / screenHeight);
		float newScaleYWidth = (oldScaleY * DefaultScreenWidth / DefaultScreenHeight) * (screenWidth / screenHeight);

		
		// scaled with screenHeight
		float newScaleXHeight = (oldScaleY * DefaultScreenHeight / DefaultScreenWidth) * (screenWidth / screenHeight);
		
		// width percentage based
		float perentageXWidth = (oldScaleY * DefaultScreenWidth / DefaultScreenHeight) * (screenHeight / screenWidth);
		float perentageYWidth = (oldScaleY * DefaultScreenHeight / DefaultScreenWidth) * (screenHeight / screenWidth);
		
		if (MultiresScale) {
			// Without maintainAspectRation only x changes; with it, y becomes the old y scale
			// times the same factor.
			if(!maintainAspectRation){
				transform.localScale = new Vector3 (newScaleXWidth, this.transform.localScale.y, this.transform.localScale.z);
			}
			// keeping the aspect ratio constant
			else{
				transform.localScale = new Vector3 (newScaleXWidth, newScaleXHeight, this.transform.localScale.z);
			}
		}

		if (MultiresPosition) {
			// Only local x moves, by the same factor: 3 becomes 3.2 on a 1280 by 720 screen.
			float newXPos = transform.localPosition.x * DefaultScreenHeight / DefaultScreenWidth * screenWidth / screenHeight;
			transform.localPosition = new Vector3 (newXPos, this.transform.localPosition.y, this.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Starting enables input and plays the Animation. Stopping disables input, halts the Animation
	/// and forces texture1 and a white tint, even when hasTexture is false.
	/// </summary>
	public void animateBlinking(bool shouldBlink){
		Animation a = this.gameObject.GetComponent<Animation>();
		if(shouldBlink){
			isActive = true;
			a.Play();
			Debug.Log(" Animate blinking start");
		}
		else{
			isActive = false;
			a.Stop();
			this.render.sprite = texture1;
			this.render.color = Color.white;
			Debug.Log(" Animate blinking stop");
		}
		
	}
}
