using UnityEngine;

public class TrainWayPointFollow : MonoBehaviour {

	public Transform objectToMoveTowards;
	public PathWay path;
	public float speed;
	public float turnSpeed;
	public int currentNodeIndex;
	Transform currentNodeTrasform;
	bool follow = true;
	public bool isCustomStart;
	
	/// <summary>
	/// Lowercase, so Unity never calls this as Start; the code inside runs only if something calls
	/// it directly.
	/// </summary>
	void start(){
		follow = false;
		Debug.Log("TrainWayPointFollow starts");
		if(isCustomStart){
			setCustomStartNode(objectToMoveTowards.gameObject);
		}else{
			currentNodeTrasform = path.nodes[currentNodeIndex].transform;
		}
		
	}
	// Update is called once per frame
	void Update () {
		if(follow){
		// Determine which direction to rotate towards
			float turnFactor = Mathf.Clamp01 (turnSpeed * Time.deltaTime);
			// The wagon turns toward its target before moving along its forward axis, so too low a
			// turnSpeed makes it overshoot or circle a node.
			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(objectToMoveTowards.position - transform.position), turnFactor);
		
		// Move the wagon forwards along its local Z axis
			float travel = Mathf.Clamp01 (speed * Time.deltaTime);
			transform.position += transform.forward*travel;
			Debug.DrawLine (transform.position,objectToMoveTowards.position,Color.cyan);

			checkAndChangeNextNode();
		}
	}
	
	void checkAndChangeNextNode(){
		// A node counts as reached within 2 units. On a non-circular path the last node stays the
		// target.
		float distance = (transform.position - path.nodes[currentNodeIndex].transform.position).magnitude;
		if( currentNodeIndex < path.nodes.Length - 1 && distance < 2){
			currentNodeIndex ++;
			objectToMoveTowards = path.nodes[currentNodeIndex];
		}
		// On a circular path, reaching the last node takes the wagon back to node 0.
		else if( path.isCircular && distance < 2){
			currentNodeIndex = 0;
			objectToMoveTowards = path.nodes[currentNodeIndex];
			currentNodeTrasform = path.nodes[currentNodeIndex].transform;
		}
		
	}
	
	public void setNewPath(PathWay path_){
		Debug.Log("setting New Path for"+ this.gameObject.name);
		path = path_;
		currentNodeIndex = 0;
		objectToMoveTowards = path.nodes[currentNodeIndex];
		currentNodeTrasform = path.nodes[currentNodeIndex].transform;
		// A new path leaves the wagon stopped; setCustomStartNode is what sets follow back to
		// true.
		follow = false;
	}
	
	public void setCustomStartNode( GameObject customStartNode){
		Debug.Log("setting new path with custom node");
		// Nodes are matched by name, so duplicate names pick the first; with no match the index
		// and target are left as they were, yet following still resumes.
		for( int i=0; i<path.nodes.Length;i++){
			if(customStartNode.name == path.nodes[i].name){
				Debug.Log("---->customNodeIndex:" + i );
				currentNodeIndex = i;
				objectToMoveTowards = path.nodes[i];
				currentNodeTrasform = objectToMoveTowards.transform;
				break;
			}
				
		}
		follow = true;
	}
}
