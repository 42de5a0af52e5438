// Stand-in for the game engine (UnityEngine): objects, game objects, components and transforms,
// with only what the scripts use and what a host needs to build a level in code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>True while the object exists and has not been destroyed.</summary>
		public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }

		/// <summary>Destroys the object after delay seconds of game time, at the end of that frame.</summary>
		public static void Destroy(Object obj, float delay = 0) { Host.DestroyLater(obj, delay); }

		/// <summary>Copies a game object with copies of its components, at the root of the level.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseCopy();
				clone.gameObject = copy;
				if (clone is MonoBehaviour script) script.started = false;
				copy.components.Add(clone);
			}
			return copy;
		}

		internal object MemberwiseCopy() { return MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Turning an object off sends OnDisable to its scripts and to those of its active children.</summary>
		public void SetActive(bool value)
		{
			if (activeInHierarchy && !value) Host.Disable(this);
			activeSelf = value;
		}

		/// <summary>Awake runs as the component is added.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			Host.constructing = true;
			T component = new T();
			Host.constructing = false;
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script) Host.Call(script, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		public static GameObject FindGameObjectWithTag(string tag) { return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	/// <summary>A script: the host sends it messages (Start, Update, OnTriggerEnter...) by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	/// <summary>
	/// Position, rotation and scale. A child's position is its parent's position plus its local
	/// position; rotation and scale are the object's own.
	/// </summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }

		/// <summary>Moves the transform under p, keeping its local position.</summary>
		public void SetParent(Transform p)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = this; t != null; t = t.parent) {
				T found = t.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
