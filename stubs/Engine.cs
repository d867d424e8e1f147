// Stand-in for Unity's player loop: the host calls Engine.Frame() for each frame of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float at;
			public bool endOfFrame;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Resume(routine);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(Tuple.Create(owner, method, Time.time + delay));
		}

		/// <summary>Runs one frame: Awake, Start, FixedUpdate, physics, Update, coroutines and invokes, LateUpdate, end of frame.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			// Awake runs here at the first frame after an object appears, where Unity runs it as
			// the object is created or activated.
			foreach (MonoBehaviour b in Live(false).Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
			foreach (MonoBehaviour b in Live(true).Where(b => !b.started))
			{
				b.started = true;
				var steps = Call(b, "Start") as IEnumerator;
				if (steps != null) StartCoroutine(b, steps);
			}
			// FixedUpdate runs exactly once a frame here, while Unity runs it on its own fixed
			// step, zero or more times a frame.
			foreach (MonoBehaviour b in Live(true)) Call(b, "FixedUpdate");
			Physics.Step();
			foreach (MonoBehaviour b in Live(true)) Call(b, "Update");
			Resume(false);
			foreach (var invoke in invokes.Where(i => i.Item3 <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(invoke);
				if (invoke.Item1) Call(invoke.Item1, invoke.Item2);
			}
			foreach (MonoBehaviour b in Live(true)) Call(b, "LateUpdate");
			Resume(true);
			Input.pressed.Clear();
			if (SceneManager.pending != null) Unload();
		}

		/// <summary>Unity's scene change: every object goes, and what was running with them.</summary>
		static void Unload()
		{
			// Unity keeps objects marked DontDestroyOnLoad across a scene change; here none is
			// kept.
			foreach (GameObject go in GameObject.all.ToList()) Object.Destroy(go);
			routines.Clear();
			invokes.Clear();
			SceneManager.loadedScenes.Add(SceneManager.pending);
			SceneManager.pending = null;
		}

		static List<MonoBehaviour> Live(bool enabledOnly)
		{
			return GameObject.Active<MonoBehaviour>().Where(b => b.enabled || !enabledOnly).ToList();
		}

		/// <summary>A script's method without parameters, found by name as Unity does, private ones too.</summary>
		internal static MethodInfo Method(MonoBehaviour target, string method)
		{
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		}

		internal static object Call(MonoBehaviour target, string method)
		{
			if (!target) return null;
			MethodInfo info = Method(target, method);
			try { return info == null ? null : info.Invoke(target, null); }
			catch (TargetInvocationException e) { Console.WriteLine("Exception in " + target.GetType().Name + "." + method + ": " + e.InnerException); return null; }
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.endOfFrame == endOfFrame && r.frame <= Time.frameCount && r.at <= Time.time + 1e-4f) Resume(r);
			}
		}

		static void Resume(Routine r)
		{
			bool more;
			try { more = r.steps.MoveNext(); }
			catch (Exception e) { Console.WriteLine("Exception in coroutine of " + r.owner.GetType().Name + ": " + e); more = false; }
			if (!more) { routines.Remove(r); return; }
			var wait = r.steps.Current as WaitForSeconds;
			r.endOfFrame = r.steps.Current is WaitForEndOfFrame;
			r.frame = r.endOfFrame ? Time.frameCount : Time.frameCount + 1;
			r.at = wait == null ? 0 : Time.time + wait.seconds;
		}
	}
}
