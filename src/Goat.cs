using UnityEngine;

/// <summary>
/// The goat's own script. GoatCollisionScript, on one of its children, looks it up.
/// </summary>
public class Goat : MonoBehaviour {

}
