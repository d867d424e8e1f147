// Stand-in for Unity's built-in components and services: rendering, sound, physics, input, files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : new Vector2(0, 0); }
		public Vector2 GetTextureScale(string property) { Vector2 v; return scales.TryGetValue(property, out v) ? v : new Vector2(1, 1); }
		public override string ToString() { return name + " offset " + mainTextureOffset + " scale " + GetTextureScale("_MainTex"); }
	}

	/// <summary>Nothing renders here, so no renderer is ever visible.</summary>
	public class Renderer : Behaviour
	{
		Material own;
		/// <summary>
		/// With no material set, this makes a new empty one named after the object, where Unity
		/// returns a copy of the shared material.
		/// </summary>
		public Material material { get { return own ?? (own = new Material { name = name }); } set { own = value; } }
		public bool isVisible { get { return false; } }
	}

	public class TrailRenderer : Renderer { }

	public class Mesh : Object
	{
		Vector3[] vertexList = new Vector3[0];
		Vector2[] uvList = new Vector2[0];
		public Vector3[] vertices { get { return (Vector3[])vertexList.Clone(); } set { vertexList = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvList.Clone(); } set { uvList = (Vector2[])value.Clone(); } }
		public override string ToString() { return "uv " + string.Join(" ", uvList); }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying turns true with any clip and never turns false, where Unity's goes false once
		/// a clip that doesn't loop ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
	}

	public class AudioListener : Behaviour { }

	public class Sprite : Object { }

	public class Animator : Behaviour
	{
		/// <summary>The state last played.</summary>
		public string state;
		/// <summary>
		/// Only the name is kept; no state runs, where Unity's Animator plays it from its
		/// controller.
		/// </summary>
		public void Play(string stateName) { state = stateName; }
	}

	public class Canvas : Behaviour { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>A body of mass 1 pushed for one frame; no turning.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { if (!isKinematic) velocity = velocity + force * Time.deltaTime; }
	}

	/// <summary>An axis-aligned box: its object's world position and scale.</summary>
	public class BoxCollider : Behaviour { }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Transform transform;
		public Rigidbody rigidbody { get { return transform.GetComponent<Rigidbody>(); } }
	}

	public static class Physics
	{
		/// <summary>A moving body: non-kinematic ones travel by their velocity each frame.</summary>
		internal static void Step()
		{
			foreach (Rigidbody body in GameObject.Active<Rigidbody>().Where(b => !b.isKinematic))
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
		}

		/// <summary>The nearest box on the ray within distance; a box that holds the origin is left out.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			float length = Vector3.Distance(direction, Vector3.zero);
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x / length, direction.y / length, direction.z / length };
			foreach (BoxCollider box in GameObject.Active<BoxCollider>().Where(b => b.enabled))
			{
				Vector3 c = box.transform.position, s = box.transform.lossyScale;
				float[] min = { c.x - Math.Abs(s.x) / 2, c.y - Math.Abs(s.y) / 2, c.z - Math.Abs(s.z) / 2 };
				float[] max = { c.x + Math.Abs(s.x) / 2, c.y + Math.Abs(s.y) / 2, c.z + Math.Abs(s.z) / 2 };
				float enter = 0, exit = float.MaxValue;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0) { if (o[i] < min[i] || o[i] > max[i]) exit = -1; continue; }
					float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
					if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); axis = i; }
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (axis < 0 || enter > exit || enter > nearest) continue;
				nearest = enter;
				float[] n = new float[3];
				n[axis] = d[axis] > 0 ? -1 : 1;
				hitInfo.point = origin + new Vector3(d[0], d[1], d[2]) * enter;
				hitInfo.normal = new Vector3(n[0], n[1], n[2]);
				hitInfo.transform = box.transform;
			}
			return hitInfo.transform != null;
		}
	}

	/// <summary>
	/// Only these five keys exist, so Program's key command parses no other name; Unity's KeyCode
	/// has many more.
	/// </summary>
	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Space }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		/// <summary>The host's key press: GetKeyDown answers true through the next frame.</summary>
		public static void Press(KeyCode key) { pressed.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");

		/// <summary>
		/// Prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		/// <summary>Nothing renders, so the capture is a blank 1x1 image.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(persistentDataPath);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
		}
	}

	/// <summary>Assets are the files under the program's Resources folder, named by file name without extension.</summary>
	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		/// <summary>
		/// The file is never read: the asset is an empty T with only its name.
		/// </summary>
		static T Asset<T>(string file) where T : Object, new() { return new T { name = Path.GetFileNameWithoutExtension(file) }; }

		public static T Load<T>(string path) where T : Object, new()
		{
			string folder = Path.Combine(Root, Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : Asset<T>(file);
		}

		public static T[] LoadAll<T>(string path) where T : Object, new()
		{
			string folder = Path.Combine(Root, path);
			if (!Directory.Exists(folder)) return Load<T>(path) is T one ? new[] { one } : new T[0];
			return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(Asset<T>).ToArray();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static string pending;
		/// <summary>The names of the scenes loaded so far; no scene is written, the host builds the objects.</summary>
		public static readonly List<string> loadedScenes = new List<string>();
		/// <summary>The objects go at the end of this frame.</summary>
		public static void LoadScene(string sceneName) { pending = sceneName; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour { }
}
