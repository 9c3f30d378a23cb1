// Stands in for the Unity engine: physics, animation, audio, rendering, logging, saved settings and
// scene loading, with only the members that src/ and example/ call. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent> ();
		public float length;

		public void AddEvent (AnimationEvent evt)
		{
			events.Add (evt);
		}
	}

	/// <summary>
	/// Plays one clip at a time in game time; a clip's events are sent to this object as the clip
	/// passes their time, and the clip stops at its length.
	/// </summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip> ();
		AnimationClip playing;
		float elapsed;
		public AnimationClip clip;
		public bool playAutomatically = true;

		public void AddClip (AnimationClip clip, string newName)
		{
			clip.name = newName;
			clips [newName] = clip;
		}

		public bool Play (string animation)
		{
			if (!clips.TryGetValue (animation, out AnimationClip found)) {
				Console.Error.WriteLine ("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = found;
			elapsed = 0;
			return true;
		}

		public bool isPlaying {
			get { return playing != null; }
		}

		public bool IsPlaying (string name)
		{
			return playing != null && playing.name == name;
		}

		public void Stop ()
		{
			playing = null;
		}

		internal void Advance ()
		{
			AnimationClip current = playing;
			float from = elapsed;
			elapsed += Time.deltaTime;
			foreach (AnimationEvent evt in current.events.Where (e => e.time > from && e.time <= elapsed))
				gameObject.SendMessage (evt.functionName);
			if (playing == current && elapsed >= current.length)
				playing = null;
		}
	}

	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool loop;
		public AudioRolloffMode rolloffMode;

		public void Play ()
		{
		}

		public void Stop ()
		{
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Sprite : Object
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector4[] tangents;
		public int[] triangles;
		public Color[] colors;
		public Vector2[] uv;

		public void Clear ()
		{
			vertices = null;
			normals = null;
			tangents = null;
			triangles = null;
			colors = null;
			uv = null;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class MeshRenderer : Component
	{
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type requiredType;

		public RequireComponent (Type requiredComponent)
		{
			requiredType = requiredComponent;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// Saved settings, kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out object value) && value is int number ? number : 0;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out object value) && value is string text ? text : "";
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Takes effect at the end of the frame: then every object of this scene is gone and the
		/// host builds the named scene.
		/// </summary>
		public static void LoadLevel (string name)
		{
			Host.pendingScene = name;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Application.LoadLevel (sceneName);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color color;
	}
}
