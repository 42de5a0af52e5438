using UnityEngine;

/// <summary>
/// Turns pixels of the 800 x 480 design screen into pixels of the current screen.
/// </summary>
public class Utils {

	public static float getX(float x){
		return x * Screen.width / 800.0f;
	}

	public static float getY(float y){
		return y * Screen.height / 480.0f;
	}
}
