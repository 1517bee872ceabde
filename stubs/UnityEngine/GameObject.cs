// Stand-in for Unity's scene objects and script lifecycle (the engine is not rebuilt here):
// named objects in a hierarchy, components, Awake/OnEnable/Start/OnDisable/OnDestroy, SendMessage and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The base of what the engine holds; a destroyed one is printed.
	public class Object
	{
		/// <summary>
		/// This only prints: the object stays in the scene and keeps working, while Unity destroys
		/// it after the current update loop.
		/// </summary>
		public static void Destroy(Object obj) { Console.WriteLine("Destroy " + obj.GetType().Name); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;

		public Transform transform { get { return gameObject.transform; } }

		internal Component CopyTo(GameObject go)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = go;
			copy.awoken = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform _parent;

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent.children.Remove(this); else Engine.roots.Remove(gameObject);
				_parent = value;
				if (value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// A plain field: setting it raises no OnEnable or OnDisable, and a disabled script still
		/// gets Start. Unity raises those callbacks and holds Start back until the script is
		/// enabled.
		/// </summary>
		public bool enabled = true;

		public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }

		public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.roots.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy) Engine.Enable(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>
		/// Inactive objects are included, while Unity's call without arguments leaves them out.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Engine.Changed(this, value);
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		/// <summary>
		/// Inactive objects are found too, while Unity's GameObject.Find returns only active ones.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			if (path.Length == 1) return Engine.All().FirstOrDefault(g => g.name == path[0]);
			GameObject found = Engine.roots.FirstOrDefault(g => g.name == path[0]);
			for (int i = 1; found != null && i < path.Length; i++)
				found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == path[i]);
			return found;
		}
	}

	// Host side: what the engine does between the scripts' calls.
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		private static List<Component> pendingStart = new List<Component>();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();

		public static bool Busy { get { return routines.Count > 0; } }

		internal static IEnumerable<GameObject> All()
		{
			return roots.ToArray().SelectMany(Tree);
		}

		private static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));
		}

		internal static object Call(Component c, string methodName, object value = null)
		{
			MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		internal static void Enable(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
				pendingStart.Add(c);
			}
			Call(c, "OnEnable");
		}

		internal static void Changed(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (active) Enable(c); else Call(c, "OnDisable");
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) Changed(t.gameObject, active);
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine));
		}

		// Takes an object and its children out of the scene at once; their started scripts get OnDestroy.
		public static void Remove(GameObject go)
		{
			if (go.activeInHierarchy) Changed(go, false);
			foreach (Component c in Tree(go).SelectMany(g => g.components).Where(c => c.awoken).ToArray()) Call(c, "OnDestroy");
			go.transform.parent = null;
			roots.Remove(go);
		}

		// One frame: the pending Starts, then the coroutines whose wait is over.
		public static void RunFrame()
		{
			foreach (Component c in pendingStart.ToArray())
			{
				if (!c.gameObject.activeInHierarchy) continue;
				pendingStart.Remove(c);
				if (Call(c, "Start") is IEnumerator routine) Step((MonoBehaviour)c, routine);
			}
			foreach ((MonoBehaviour owner, IEnumerator routine) running in routines.ToArray())
			{
				// Only an unfinished WWW holds a coroutine back; any other yielded value resumes
				// it on the next frame, where Unity would wait for values such as WaitForSeconds.
				if (running.routine.Current is WWW www && !www.isDone) continue;
				routines.Remove(running);
				Step(running.owner, running.routine);
			}
		}

		public static void Broadcast(string methodName, object value)
		{
			foreach (GameObject go in All()) go.SendMessage(methodName, value);
		}

		// Empties the scene, as a new scene load would.
		public static void Clear()
		{
			foreach (GameObject go in roots.ToArray()) Remove(go);
			pendingStart.Clear();
			routines.Clear();
		}
	}
}
