using UnityEngine;

/// <summary>
/// A track: the nodes that TrainWayPointFollow drives through in order. On a circular path the
/// cars go back to node 0 once they reach the last node.
/// </summary>
public class PathWay : MonoBehaviour {

	public Transform[] nodes;
	public bool isCircular;
}
