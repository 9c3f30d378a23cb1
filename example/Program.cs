using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part for a player: stores what the level selection screen stores, loads
/// GamePlay, then plays the player's and the physics' events from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		PlayerPrefs.SetInt ("LevelNo", args.Length > 0 ? int.Parse (args [0]) : 0);
		PlayerPrefs.SetInt ("TotalLevels", GamePlayScene.LevelTasks.Length);
		PlayerPrefs.SetString ("UserName", "Player");
		Host.SceneBuilder = GamePlayScene.Build;
		Host.LoadScene ("GamePlay");
		// The player's first event comes after the scene's first frame, in which its scripts start.
		Host.RunFrame ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words [0].StartsWith ("#"))
				continue;
			Console.WriteLine ("> " + line);
			try {
				Play (words);
			} catch (Exception e) {
				Console.Error.WriteLine (e.Message);
			}
			// An event comes within a frame: a scene that it loads is loaded at the frame's end.
			bool loaded = Host.LoadPending ();
			if (Host.SceneName != "GamePlay") {
				Console.WriteLine ("Scene " + Host.SceneName + " loaded: it is no part of this code, so the run ends");
				return;
			}
			if (loaded)
				Host.RunFrame ();
		}
	}

	static GameObject Find (string name)
	{
		return Host.Named (name) ?? throw new ArgumentException ("No object named " + name);
	}

	static void Play (string[] words)
	{
		switch (words [0]) {
		case "send":
			if (words.Length > 3)
				Find (words [1]).SendMessage (words [2], Argument (words [3]));
			else
				Find (words [1]).SendMessage (words [2]);
			break;
		case "enter":
			Host.BeginContact (Find (words [1]).GetComponent<Collider> (), Find (words [2]).GetComponent<Collider> ());
			break;
		case "exit":
			Host.EndContact (Find (words [1]).GetComponent<Collider> (), Find (words [2]).GetComponent<Collider> ());
			break;
		case "wait":
			Host.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			break;
		case "show":
			Show (Find (words [1]), words.Length > 2 ? words [2] : null);
			break;
		default:
			throw new ArgumentException ("Unknown event " + words [0]);
		}
	}

	// An int, a float, an object of the scene, or else a string.
	static object Argument (string word)
	{
		if (int.TryParse (word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number))
			return number;
		if (float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out float real))
			return real;
		return (object)Host.Named (word) ?? word;
	}

	static void Show (GameObject obj, string field)
	{
		string shown = obj.name + ": " + (obj.activeInHierarchy ? "active" : "inactive");
		foreach (Text text in obj.GetComponents<Text> ())
			shown += ", text \"" + text.text + "\"";
		foreach (TextMesh text in obj.GetComponents<TextMesh> ())
			shown += ", text \"" + text.text + "\"";
		foreach (Component component in obj.GetComponents<Component> ()) {
			MemberInfo member = component.GetType ().GetMember (field ?? "", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault ();
			object value = member is FieldInfo f ? f.GetValue (component) : member is PropertyInfo p ? p.GetValue (component) : null;
			if (member != null)
				shown += ", " + component.GetType ().Name + "." + field + " = " + (value is UnityEngine.Object named ? named.name : Convert.ToString (value, CultureInfo.InvariantCulture));
		}
		Console.WriteLine (shown);
	}
}
