/*
 * Drives a wheel collider at constant torque every physics step, clearing any brake torque and
 * applying power. Before that it casts a short debug ray forward from just below the wheel and
 * logs when it hits Tr_FShear1; the hit only logs and changes nothing.
 */
using UnityEngine;

public class ConstantMotorTorque : MonoBehaviour {
    public float power;

	float raySize = 0.5f;

    void Start() {
    }

	void FixedUpdate()
	{

		Vector3 sourcePos = transform.position;
		// The ray starts 0.45 units below the wheel centre and reaches raySize, 0.5 units, ahead.
		sourcePos.y -= 0.45f;
		Ray ray = new Ray (sourcePos, transform.forward);
		RaycastHit hit;
		
		if (Physics.Raycast (ray, out hit, raySize)) {
		
			Debug.Log ("RayCasting For tyre: "+ transform.name+ " objectOnRayCasted: "+ hit.collider.name);

			GameObject rayObject = hit.collider.gameObject;

			if (rayObject.name == "Tr_FShear1") {
		
				if(transform.tag == "rightWheel"){
					Debug.Log ("Changing Wheel Rotation for rightWheel");
				}else if(transform.tag == "leftWheel"){
					Debug.Log ("Changing Wheel Rotation for leftWheel");
				}
			}
		}
		
		Debug.DrawLine(sourcePos, sourcePos + ray.direction * raySize, Color.cyan);

		WheelCollider wheel = this.gameObject.GetComponent<WheelCollider>();
		wheel.brakeTorque = 0;
		wheel.motorTorque = power;

	}

	void OnTriggerEnter(Collider obj){
	
		Debug.Log ("wheel trigger with object named:"+obj.name);
	}

	void OnCollisionEnter(Collision obj){
		
		Debug.Log ("wheel trigger with object named:"+obj.gameObject.name);
	}

}
