// Stands in for the Unity engine: the host's side, which is no Unity API. It builds a scene through
// the builder that the program hands it, then runs frames of game time, and takes the trigger
// contacts that the engine's physics would find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string methodName;
			public float time;
			public float repeatRate;
		}

		/// <summary>
		/// Game time that one frame moves on, before Time.timeScale.
		/// </summary>
		public const float Step = 0.02f;
		internal static readonly object NoArgument = new object ();
		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Component> components = new List<Component> ();
		static readonly List<Invocation> invocations = new List<Invocation> ();
		static readonly List<(Collider trigger, Collider other)> contacts = new List<(Collider, Collider)> ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();
		static bool building;
		internal static string pendingScene;

		/// <summary>
		/// Builds the objects of the named scene; the program that hosts the scripts sets it.
		/// </summary>
		public static Action<string> SceneBuilder;
		public static string SceneName { get; private set; }

		internal static IEnumerable<GameObject> Objects {
			get { return objects.Where (obj => obj); }
		}

		/// <summary>
		/// The scene's object of that name, active or not.
		/// </summary>
		public static GameObject Named (string name)
		{
			return Objects.FirstOrDefault (obj => obj.name == name);
		}

		internal static void Register (GameObject obj)
		{
			objects.Add (obj);
		}

		internal static void Added (Component component)
		{
			components.Add (component);
			if (!building && component.gameObject.activeInHierarchy)
				Wake (component);
		}

		/// <summary>
		/// Ends the old scene, builds the named one and wakes its active objects, as Unity loads
		/// a scene with its references set.
		/// </summary>
		public static void LoadScene (string name)
		{
			foreach (GameObject obj in objects)
				Object.Destroy (obj);
			objects.Clear ();
			components.Clear ();
			invocations.Clear ();
			contacts.Clear ();
			pendingScene = null;
			SceneName = name;
			building = true;
			try {
				SceneBuilder (name);
			} finally {
				building = false;
			}
			foreach (Component component in Live ().Where (c => c.gameObject.activeInHierarchy))
				Wake (component);
		}

		/// <summary>
		/// Loads the scene that a script asked for during this frame; true when it did.
		/// </summary>
		public static bool LoadPending ()
		{
			if (pendingScene == null)
				return false;
			LoadScene (pendingScene);
			return true;
		}

		internal static void Activated (GameObject obj)
		{
			if (building)
				return;
			foreach (Component component in obj.components.ToArray ())
				Wake (component);
			foreach (Transform child in obj.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Activated (child.gameObject);
		}

		static void Wake (Component component)
		{
			if (component is MonoBehaviour behaviour && !behaviour.awoken) {
				behaviour.awoken = true;
				Safely (() => Call (behaviour, "Awake", NoArgument));
			}
			if (component is Animation animation && animation.playAutomatically && animation.clip)
				animation.Play (animation.clip.name);
		}

		static Component[] Live ()
		{
			return components.Where (c => c).ToArray ();
		}

		static IEnumerable<MonoBehaviour> Running ()
		{
			return Live ().OfType<MonoBehaviour> ().Where (b => b && b.enabled && b.gameObject.activeInHierarchy);
		}

		/// <summary>
		/// Runs frames for that much real time: each moves game time on by Step times timeScale.
		/// </summary>
		public static void Run (float seconds)
		{
			for (int frame = 0; frame < Math.Round (seconds / Step); frame++)
				RunFrame ();
		}

		public static void RunFrame ()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Running ()) {
				Wake (behaviour);
				if (!behaviour.started) {
					behaviour.started = true;
					Safely (() => Call (behaviour, "Start", NoArgument));
				}
			}
			Each ("FixedUpdate");
			foreach ((Collider trigger, Collider other) contact in contacts.ToArray ()) {
				if (!contact.trigger || !contact.other)
					contacts.Remove (contact);
				else if (contact.trigger.gameObject.activeInHierarchy)
					Safely (() => Message (contact.trigger.gameObject, "OnTriggerStay", contact.other));
			}
			RunInvocations ();
			foreach (Animation animation in Live ().OfType<Animation> ())
				if (animation.isPlaying && animation.gameObject.activeInHierarchy)
					Safely (animation.Advance);
			Each ("Update");
			Each ("LateUpdate");
			LoadPending ();
		}

		static void Each (string methodName)
		{
			foreach (MonoBehaviour behaviour in Running ())
				Safely (() => Call (behaviour, methodName, NoArgument));
		}

		/// <summary>
		/// OTHER's collider starts touching TRIGGER: OnTriggerEnter now, OnTriggerStay every frame
		/// after, until EndContact or until either collider is destroyed.
		/// </summary>
		public static void BeginContact (Collider trigger, Collider other)
		{
			contacts.Add ((trigger, other));
			Message (trigger.gameObject, "OnTriggerEnter", other);
		}

		public static void EndContact (Collider trigger, Collider other)
		{
			if (contacts.Remove ((trigger, other)))
				Message (trigger.gameObject, "OnTriggerExit", other);
		}

		internal static void Schedule (MonoBehaviour target, string methodName, float time, float repeatRate)
		{
			if (Method (target.GetType (), methodName, 0) == null) {
				Console.Error.WriteLine ("Trying to Invoke method: " + target.GetType ().Name + "." + methodName + " couldn't be called.");
				return;
			}
			invocations.Add (new Invocation { target = target, methodName = methodName, time = Time.time + time, repeatRate = repeatRate });
		}

		internal static void Cancel (MonoBehaviour target, string methodName)
		{
			invocations.RemoveAll (i => i.target == target && i.methodName == methodName);
		}

		// Invokes go on while their object is inactive, as in Unity.
		static void RunInvocations ()
		{
			foreach (Invocation due in invocations.Where (i => i.time <= Time.time).OrderBy (i => i.time).ToArray ()) {
				if (!invocations.Contains (due))
					continue;
				if (due.repeatRate < 0)
					invocations.Remove (due);
				else
					due.time += due.repeatRate;
				if (due.target)
					Safely (() => Call (due.target, due.methodName, NoArgument));
			}
		}

		/// <summary>
		/// Calls the method on every component of the object that has it; false when none has.
		/// </summary>
		internal static bool Message (GameObject obj, string methodName, object value)
		{
			bool received = false;
			foreach (Component component in obj.components.ToArray ())
				received |= Call (component, methodName, value);
			return received;
		}

		static MethodInfo Method (Type type, string methodName, int parameters)
		{
			if (!methods.TryGetValue ((type, methodName, parameters), out MethodInfo method))
				methods [(type, methodName, parameters)] = method = type.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == parameters);
			return method;
		}

		static bool Call (object target, string methodName, object value)
		{
			object[] arguments = value == NoArgument ? new object[0] : new[] { value };
			MethodInfo method = Method (target.GetType (), methodName, arguments.Length);
			if (method == null)
				return false;
			Type parameter = arguments.Length == 1 ? method.GetParameters () [0].ParameterType : null;
			if (parameter != null && value is IConvertible && !parameter.IsInstanceOfType (value))
				arguments [0] = Convert.ChangeType (value, parameter, System.Globalization.CultureInfo.InvariantCulture);
			try {
				method.Invoke (target, arguments);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		// As in Unity, an exception in a script is reported and the frame goes on.
		static void Safely (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				Console.Error.WriteLine (e);
			}
		}
	}
}
