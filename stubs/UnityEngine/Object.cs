// Stands in for the Unity engine: objects, components and behaviours, with only the members that
// src/ and example/ call. The frames that drive them are run by Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool Alive (Object obj)
		{
			return !(obj is null) && !obj.destroyed;
		}

		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool (Object obj)
		{
			return Alive (obj);
		}

		public static bool operator == (Object a, Object b)
		{
			return ReferenceEquals (a, b) || (!Alive (a) && !Alive (b));
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return base.Equals (other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().FullName + ")";
		}

		/// <summary>
		/// Destroy acts at once here: the component leaves its object's list and the destroyed
		/// flags are set before the call returns. Unity waits until the end of the current frame,
		/// and it refuses to destroy a Transform, which this stub simply removes.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is Component component)
				component.gameObject.components.Remove (component);
			if (obj is GameObject gameObject) {
				foreach (Component each in gameObject.components)
					each.destroyed = true;
				foreach (Transform child in gameObject.transform.children.ToArray ())
					Destroy (child.gameObject);
			}
			obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Host.Register (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Host.Activated (this);
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes (typeof(RequireComponent), true))
				if (GetComponent (require.requiredType) == null)
					AddComponent (require.requiredType);
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			Host.Added (component);
			return component;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component GetComponent (Type type)
		{
			return components.FirstOrDefault (type.IsInstanceOfType);
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public void SendMessage (string methodName)
		{
			SendMessage (methodName, Host.NoArgument);
		}

		// As in Unity, a message that no component receives is reported and play goes on.
		public void SendMessage (string methodName, object value)
		{
			if (!Host.Message (this, methodName, value))
				Console.Error.WriteLine ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			// Only an exact name matches here, while Unity's Find also accepts a path of names
			// joined by '/'.
			return Host.Objects.FirstOrDefault (obj => obj.activeInHierarchy && obj.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Host.Objects.FirstOrDefault (obj => obj.activeInHierarchy && obj.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public bool CompareTag (string tag)
		{
			return gameObject.CompareTag (tag);
		}

		public Component GetComponent (Type type)
		{
			return gameObject.GetComponent (type);
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName)
		{
			gameObject.SendMessage (methodName);
		}

		public void SendMessage (string methodName, object value)
		{
			gameObject.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Host.Schedule (this, methodName, time, -1);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.Schedule (this, methodName, time, repeatRate);
		}

		public void CancelInvoke (string methodName)
		{
			Host.Cancel (this, methodName);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Vector3 forward {
			get {
				Quaternion q = rotation;
				return new Vector3 (2 * (q.x * q.z + q.w * q.y), 2 * (q.y * q.z - q.w * q.x), 1 - 2 * (q.x * q.x + q.y * q.y));
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}
}
