// Stand-in for the game engine's player loop (UnityEngine): the host program builds a level's
// objects in code, sets the input and runs frames through this class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		/// <summary>True while AddComponent runs a component's constructor, where the engine refuses to load resources.</summary>
		internal static bool constructing;

		/// <summary>The mouse for the next frames: its screen position and whether button 0 is held.</summary>
		public static void SetMouse(Vector3 position, bool button)
		{
			Input.mousePosition = position;
			Input.button = button;
		}

		/// <summary>The touches of the next frame only.</summary>
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		/// <summary>
		/// Runs one frame of the given seconds: Start, FixedUpdate, the overlap messages, Update,
		/// OnGUI, animation events, then the destroys that are due.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started)) {
				script.started = true;
				Call(script, "Start");
			}
			Each("FixedUpdate");
			Overlaps();
			Each("Update");
			GUI.drawn.Clear();
			Each("OnGUI");
			foreach (Animation animation in Live().SelectMany(o => o.components.OfType<Animation>()).ToList()) animation.Advance(Time.deltaTime);
			foreach (KeyValuePair<Object, float> due in destroys.Where(d => d.Value <= Time.timeSinceLevelLoad).ToList()) {
				destroys.Remove(due);
				Destroy(due.Key);
			}
			Input.wasButton = Input.button;
			Input.touches = new Touch[0];
		}

		/// <summary>Destroys every object, as a level change does, and clears time, input, screen and platform.</summary>
		public static void Reset()
		{
			foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) Destroy(root);
			destroys.Clear();
			touching.Clear();
			Time.timeScale = 1;
			Time.deltaTime = Time.timeSinceLevelLoad = 0;
			SetMouse(Vector3.zero, false);
			Input.wasButton = false;
			Input.touches = new Touch[0];
			Screen.width = 800;
			Screen.height = 480;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevelName = null;
		}

		internal static void DestroyLater(Object target, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(target, Time.timeSinceLevelLoad + delay));
		}

		/// <summary>Sends a message by name to every script of the object, with arg when the method takes one.</summary>
		internal static void Send(GameObject target, string message, object arg = null)
		{
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList()) Call(script, message, arg);
		}

		/// <summary>OnDisable for the scripts of an object being turned off, and of its active children.</summary>
		internal static void Disable(GameObject target)
		{
			foreach (Transform child in target.transform.children.ToList()) {
				if (child.gameObject.activeSelf) Disable(child.gameObject);
			}
			Send(target, "OnDisable");
		}

		internal static IEnumerable<BoxCollider> Boxes() { return Live().SelectMany(o => o.components.OfType<BoxCollider>()); }

		static List<GameObject> Live() { return objects.Where(o => o.activeInHierarchy).ToList(); }

		static List<MonoBehaviour> Scripts() { return Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

		static void Each(string message)
		{
			foreach (MonoBehaviour script in Scripts()) {
				if (script && script.started && script.gameObject.activeInHierarchy) Call(script, message);
			}
		}

		internal static void Call(MonoBehaviour script, string message, object arg = null)
		{
			(Type, string) key = (script.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				methods[key] = method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (method == null) return;
			try {
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>
		/// Boxes that overlap, one side with a Rigidbody, get OnTriggerEnter, Stay and Exit when
		/// either is a trigger, else OnCollisionEnter; each side is told of the other.
		/// </summary>
		static void Overlaps()
		{
			List<BoxCollider> boxes = Boxes().ToList();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes[i], b = boxes[j];
					if ((a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()) && a.Overlaps(b)) now.Add((a, b));
				}
			}
			foreach ((BoxCollider a, BoxCollider b) in now) {
				bool entered = !touching.Contains((a, b));
				if (a.isTrigger || b.isTrigger) {
					Both(a, b, entered ? "OnTriggerEnter" : "OnTriggerStay");
				}
				else if (entered) {
					Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			}
			foreach ((BoxCollider a, BoxCollider b) in touching) {
				if (!now.Contains((a, b)) && a && b && (a.isTrigger || b.isTrigger)) Both(a, b, "OnTriggerExit");
			}
			touching = now;
		}

		static void Both(BoxCollider a, BoxCollider b, string message)
		{
			Send(a.gameObject, message, b);
			Send(b.gameObject, message, a);
		}

		static void Destroy(Object target)
		{
			if (!target) return;
			if (target is Component component) {
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gone = (GameObject)target;
			if (gone.activeInHierarchy) Disable(gone);
			gone.transform.SetParent(null);
			Forget(gone);
		}

		static void Forget(GameObject gone)
		{
			foreach (Transform child in gone.transform.children) Forget(child.gameObject);
			gone.destroyed = true;
			foreach (Component c in gone.components) c.destroyed = true;
			objects.Remove(gone);
		}
	}
}
