/*
 * Reroutes a train whose engine enters this trigger while EnablePath is set, handing the new path
 * and the optional custom start node to every child of the engine's parent; the editor gizmo draws
 * the trigger box in yellow.
 */
using UnityEngine;

public class ChangePath : MonoBehaviour {

	public GameObject customStartNode;
	public bool EnablePath;
	bool pathChanged = false;

	public PathWay newPath;

	// Use this for initialization
	void Start () {
		Debug.Log ("Change Path Initilized");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
	
		Debug.Log ("Change Path Trigger: "+col.gameObject.name);
		if (col.gameObject.name == "Engine" && EnablePath) {
		
			// Cleared before the loop so the rerouting happens once per enable, even though other
			// train parts keep entering the trigger.
			EnablePath = false;
				for(int i = 0; i < col.gameObject.transform.parent.childCount; i++){
				
					Debug.Log("Path Changed For Object: "+ col.gameObject.transform.parent.GetChild(i).name);
					TrainWayPointFollow objectToChange = col.gameObject.transform.parent.GetChild(i).GetComponent<TrainWayPointFollow>();

					if(newPath != null){
						objectToChange.setNewPath(newPath);
					}
					
					if(customStartNode != null){
						objectToChange.setCustomStartNode(customStartNode);
					}
				}
		
		}

	}



	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawCube(transform.position,transform.GetComponent<BoxCollider>().size);

	}
}
