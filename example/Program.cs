// The host's console: reads the player's commands, one a line, and runs the stand-in's frames.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Runs commands until standard input ends; only wait and key advance game time, the others act at
/// once.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene.Build();
		Console.WriteLine("Scene built. Commands: <object> <method>, wait <seconds>, move <object> <x> <y> <z>, key <KeyCode>, show <object>");
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Carries out one command.</summary>
	public static void Run(string line)
	{
		// Runs of spaces give no empty words; a blank line has none and is skipped.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Find sees active objects only, so an inactive one can't be moved, shown or messaged.
		GameObject first = GameObject.Find(words[0]), target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		float seconds;
		KeyCode key;
		// Invariant culture reads "0.5" as half a second on any locale.
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Wait(seconds);
		else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out key))
		{
			Input.Press(key);
			// One frame lets Update see the press; it is cleared as that frame ends.
			Wait(Time.deltaTime);
		}
		else if (words[0] == "move" && words.Length == 5 && target)
			target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
		else if (words[0] == "show" && words.Length == 2 && target)
			Show(target, "");
		else if (words.Length == 2 && first)
			first.SendMessage(words[1]);
		else
			Console.WriteLine("Unknown command or object: " + line);
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>Lets that much game time run; a loaded scene is built anew.</summary>
	public static void Wait(float seconds)
	{
		// Wait 1 runs Round(60) = 60 frames; wait 0.01 runs Round(0.6) = 1.
		for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
		{
			int loaded = SceneManager.loadedScenes.Count;
			Engine.Frame();
			// Unload adds a name once every object is destroyed; Build then remakes them and runs
			// one more frame, which this loop doesn't count.
			if (SceneManager.loadedScenes.Count == loaded) continue;
			Console.WriteLine("Scene loaded: " + SceneManager.loadedScenes.Last());
			Scene.Build();
		}
	}

	/// <summary>
	/// Children come through the transform, not Find, so inactive ones are listed too.
	/// </summary>
	static void Show(GameObject go, string indent)
	{
		Console.WriteLine(indent + go.name + (go.activeSelf ? "" : " (inactive)") + " at " + go.transform.position + " turned " + go.transform.eulerAngles + " scale " + go.transform.localScale);
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			var type = c.GetType();
			// Members declared on Component and Object are dropped; reading Renderer.material
			// creates one if none was set.
			var values = type.GetFields().Select(f => Tuple.Create(f.Name, f.GetValue(c)))
				.Concat(type.GetProperties().Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Object)).Select(p => Tuple.Create(p.Name, p.GetValue(c))));
			Console.WriteLine(indent + "  " + type.Name + ": " + string.Join(", ", values.Where(v => v.Item2 != null).Select(v => v.Item1 + "=" + Format(v.Item2))));
		}
		foreach (Transform child in go.transform) Show(child.gameObject, indent + "    ");
	}

	static string Format(object value)
	{
		if (value == null) return "null";
		var obj = value as Object;
		// A reference to a destroyed object prints "destroyed" instead of its name.
		if (obj is object) return obj ? obj.ToString() : "destroyed";
		if (value is IEnumerable list && !(value is string)) return "[" + string.Join(" ", list.Cast<object>().Select(Format)) + "]";
		return value.ToString();
	}
}
