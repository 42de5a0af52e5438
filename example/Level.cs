using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The engine's part for the example: helpers that build a level's objects in code, and the frame
/// loop run on typed commands. The HUD of each level sits at x = 1000, away from the rest, under a
/// camera tagged "HUDCamera"; there one world unit is 48 pixels of the 800 x 480 screen.
/// </summary>
public static class Level {

	public const float FrameSeconds = 0.02f;
	static readonly Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
	const string Usage = "commands: down X Y (press at screen pixel X, Y), move X Y (drag), up (release), wait S (run S seconds)";

	public static GameObject Make(string name, GameObject parent, float x, float y, float z){
		GameObject made = new GameObject(name);
		if(parent != null){
			made.transform.parent = parent.transform;
		}
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	public static BoxCollider Box(GameObject target, float width, float height, float depth, bool trigger){
		BoxCollider box = target.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, depth);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>An animation clip, calling eventFunction (when given) on its object at its end.</summary>
	public static AnimationClip Clip(string name, float length, string eventFunction = null){
		AnimationClip clip = new AnimationClip { name = name, length = length };
		if(eventFunction != null){
			clip.events = new[] { new AnimationEvent { time = length, functionName = eventFunction } };
		}
		return clip;
	}

	public static void Animated(GameObject target, AnimationClip clip){
		target.AddComponent<Animation>().clip = clip;
	}

	/// <summary>The HUD's root and its camera.</summary>
	public static GameObject Hud(){
		GameObject camera = Make("HUDCamera", null, 1000, 0, -10);
		camera.tag = "HUDCamera";
		camera.AddComponent<Camera>();
		return Make("HUD", null, 1000, 0, 0);
	}

	/// <summary>A HUD button, one unit square, with its normal and pressed sprites.</summary>
	public static DialogButton Dialog(string name, GameObject parent, float x, float y){
		GameObject made = Make(name, parent, x, y, 0);
		Box(made, 1, 1, 1, false);
		DialogButton button = made.AddComponent<DialogButton>();
		button.hasTexture = true;
		button.texture1 = new Sprite { name = name + " normal" };
		button.texture2 = new Sprite { name = name + " pressed" };
		made.AddComponent<SpriteRenderer>().sprite = button.texture1;
		return button;
	}

	/// <summary>
	/// Runs the level on commands read one a line, until the input ends or a script loads another
	/// level. Each press, drag or release runs one frame; wait runs 50 frames a second.
	/// </summary>
	public static void Run(TextReader input){
		string line;
		shown.Clear();
		Show(GameObject.Find("HUD").transform);
		while(Application.loadedLevelName == null && (line = input.ReadLine()) != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float x = 0, y = 0;
			bool point = words.Length == 3 && Number(words[1], out x) && Number(words[2], out y);
			if(point && (words[0] == "down" || words[0] == "move")){
				Host.SetMouse(new Vector3(x, y, 0), true);
				Frame();
			}
			else if(words.Length == 1 && words[0] == "up"){
				Host.SetMouse(Input.mousePosition, false);
				Frame();
			}
			else if(words.Length == 2 && words[0] == "wait" && Number(words[1], out x)){
				for(int i = 0; i < Math.Round(x / FrameSeconds) && Application.loadedLevelName == null; i++){
					Frame();
				}
			}
			else{
				Console.WriteLine(Usage);
			}
		}
	}

	/// <summary>
	/// Runs one frame, then prints each object of the HUD that came into view or left it, as the
	/// screen would show it.
	/// </summary>
	static void Frame(){
		Host.Frame(FrameSeconds);
		Show(GameObject.Find("HUD").transform);
		foreach(GameObject gone in new List<GameObject>(shown.Keys)){
			if(!gone){
				Console.WriteLine("Hidden: " + gone.name);
				shown.Remove(gone);
			}
		}
	}

	static void Show(Transform parent){
		for(int i = 0; i < parent.childCount; i++){
			GameObject child = parent.GetChild(i).gameObject;
			bool was;
			if(shown.TryGetValue(child, out was) && was != child.activeInHierarchy){
				Console.WriteLine((was ? "Hidden: " : "Shown: ") + child.name);
			}
			shown[child] = child.activeInHierarchy;
			Show(child.transform);
		}
	}

	static bool Number(string word, out float value){
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
