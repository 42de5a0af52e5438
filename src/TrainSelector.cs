using UnityEngine;

/// <summary>
/// Holds the train that the lever and the HUD buttons act on.
/// </summary>
public class TrainSelector : MonoBehaviour {

	public GameObject selectedTrain;
}
