using UnityEngine;

/// <summary>
/// The goat's joystick. GamePlay turns it off while the game is paused.
/// </summary>
public class JoyStick : MonoBehaviour {

	public bool joystickEnabled = true;
}
