using UnityEngine;

/// <summary>
/// A track: the nodes that TrainWayPointFollow drives through in order. On a circular path the
/// last node closes the loop and is never targeted; the cars go back to node 0.
/// </summary>
public class PathWay : MonoBehaviour {

	public Transform[] nodes;
	public bool isCircular;
}
