// Stand-in for Unity's scene objects: Object, GameObject, Component, Transform, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool alive { get { return !destroyed; } }

		/// <summary>The truth test: false for null or destroyed.</summary>
		public static implicit operator bool(Object o) { return o != null && o.alive; }

		public static void Destroy(Object obj)
		{
			if (!obj) return;
			// Destruction takes effect at once, where Unity waits for the end of the frame; a
			// destroyed component also stays in its object's list, so GetComponent can still
			// return it.
			obj.destroyed = true;
			var go = obj as GameObject;
			if (go == null) return;
			GameObject.all.Remove(go);
			if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
			foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
		}

		public static Object FindObjectOfType(Type type)
		{
			return GameObject.Active<Component>().FirstOrDefault(type.IsInstanceOfType);
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		/// <summary>A Type of RectTransform among the components makes this a UI object.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			activeSelf = true;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			foreach (Type type in components) if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
			all.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is called, as Unity would.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		void Attach(Component c) { c.gameObject = this; components.Add(c); }
		public Component AddComponent(Type type) { var c = (Component)Activator.CreateInstance(type); Attach(c); return c; }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		/// <summary>Self first, then the children in order; active objects only.</summary>
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			return GetComponent(type) ?? transform.children.Select(t => t.gameObject.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
		}

		/// <summary>The live components of type T on active objects.</summary>
		internal static IEnumerable<T> Active<T>() where T : Component
		{
			return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => c);
		}

		/// <summary>Calls the method of that name, private ones too, on each of this object's scripts that has it.</summary>
		public void SendMessage(string methodName)
		{
			var receivers = components.OfType<MonoBehaviour>().Where(b => Engine.Method(b, methodName) != null).ToList();
			if (receivers.Count == 0) Debug.Log("SendMessage " + methodName + " has no receiver!");
			foreach (MonoBehaviour receiver in receivers) Engine.Call(receiver, methodName);
		}

		/// <summary>Active objects only.</summary>
		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		internal override bool alive { get { return !destroyed && gameObject.alive; } }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// Returns nothing, where Unity hands back a Coroutine for StopCoroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	/// <summary>Local pose kept; world pose worked out through the parent chain.</summary>
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
				localScale = Divide(s, value ? value.lossyScale : Vector3.one);
			}
		}

		public Vector3 lossyScale { get { return parent ? Multiply(parent.lossyScale, localScale) : localScale; } }

		public Vector3 position
		{
			get { return parent ? parent.rotation * Multiply(parent.lossyScale, localPosition) + parent.position : localPosition; }
			set { localPosition = parent ? Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale) : value; }
		}

		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		/// <summary>A child by name, inactive ones too.</summary>
		public Transform Find(string name) { return children.FirstOrDefault(t => t.name == name); }
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		static Vector3 Multiply(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
	}

	public class RectTransform : Transform { }
}
