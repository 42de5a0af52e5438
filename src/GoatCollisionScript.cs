/*
 * Turns goat contact with "Hurdle" colliders into points: on first contact with a new collider it
 * sets score from the parent's tag, spawns a floating text copy of scoreObject showing it, and
 * raises a static event with the hit object.
 */
using UnityEngine;
using System;

public class GoatCollisionScript : MonoBehaviour {
	private int score;
	public GameObject scoreObject;
	/// <summary>
	/// Holds the last hurdle collider hit, so touching the same one again in a row scores nothing.
	/// </summary>
	GameObject lastHitObject;
	Goat goatScript;

	public static event Action<GameObject> GoatCollisionWithObjectType_;
	void Start(){
		goatScript = transform.GetComponentInParent<Goat> ();
	}
	//This is used for collision detection
	void OnCollisionEnter(Collision collision){
		if (collision.collider.tag == "Hurdle")
		{
			Debug.Log ("ParentOfCollionedOnbject :"+ collision.transform.parent.name);
			if (collision.collider.gameObject != lastHitObject){
				lastHitObject = collision.collider.gameObject;
				goatCollidedWithObjectType(collision.gameObject.transform.parent.tag);
				DisplayTextOnCollision();
				GoatCollisionWithObjectType_ (collision.gameObject);

			}
				// Runs on every hurdle contact, including repeats, resetting time to normal speed.
				Time.timeScale = 1;
		}

	}

	void DisplayTextOnCollision()
	{
		GameObject scoreObj = (GameObject) Instantiate (scoreObject, scoreObject.transform.position, scoreObject.transform.rotation);
		TextMesh scoreText = scoreObj.GetComponent<TextMesh>();
		scoreText.text = score.ToString ();
		iTween.ScaleTo (scoreObj, iTween.Hash (
			"x" , 0.4f,
			"y" , 0.4f,
			"time" , 0.3f,
			"easetype", iTween.EaseType.easeOutBack ));
		iTween.MoveTo (scoreObj, iTween.Hash (
			"x" , scoreObj.transform.position.x + (UnityEngine.Random.Range (1f, 9f) / 10),
			"y" , scoreObj.transform.position.y + 1f,
			"time" , 1f,
			"easetype" , iTween.EaseType.easeOutBack
			));
		iTween.FadeTo (scoreObj, iTween.Hash (
			"alpha" , 0,
			"time" , 1f 
			));
		// Removes the text after two seconds, once the one-second move and fade have finished.
		Destroy (scoreObj, 2f);
	}
	/// <summary>
	/// An unlisted tag leaves score at its previous value.
	/// </summary>
	public void goatCollidedWithObjectType(string tag)
	{
		switch(tag)
		{
		case "poles":
			score = 10;
			break;
		case "fence":
			score = 10;
			break;
		case "animals":
			score = 20;
			break;
		case "vehical":
			score = 30;
			break;
		case "ninjas":
			score = 50;
			break;
		case "barrel":
			score=5;
			break;
		}
	}
}
