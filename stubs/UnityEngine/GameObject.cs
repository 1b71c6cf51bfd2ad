// Stand-in for the Unity engine's scene objects and components. Whoever plays the engine (the
// example, a test) builds the objects and sends them the engine's messages (Awake, Start, Update,
// OnPreRender...). Positions and rotations are world values: a parent's move does not carry its
// children.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public int layer;
		private readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		// Calls the method of that name, private or public, on each component that has one.
		public void SendMessage (string methodName)
		{
			foreach (Component component in components) {
				for (Type type = component.GetType (); type != null; type = type.BaseType) {
					MethodInfo method = type.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (method != null) {
						method.Invoke (component, null);
						break;
					}
				}
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		private readonly List<Transform> children = new List<Transform> ();

		public Vector3 position { get; set; }

		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = new Vector3 (1f, 1f, 1f);

		public Transform parent { get; private set; }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children [index]; }

		public void SetParent (Transform newParent)
		{
			if (parent != null) {
				parent.children.Remove (this);
			}
			parent = newParent;
			if (parent != null) {
				parent.children.Add (this);
			}
		}

		// Turns both the position and the rotation about the axis through the point.
		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	// The camera made last is the main one: a scene has one.
	public class Camera : Behaviour
	{
		public Camera ()
		{
			main = this;
		}

		public static Camera main { get; private set; }
	}
}
