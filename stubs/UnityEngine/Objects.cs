// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// Plain: scene objects live in a list, destroyed objects equal null, Instantiate copies a hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<KeyValuePair<float, Object>> pendingDestroys = new List<KeyValuePair<float, Object>>();

		public string name { get; set; }
		internal bool destroyed;
		internal virtual bool IsDestroyed => destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.IsDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.IsDestroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;

		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj == null)
				return;
			if (t > 0f)
			{
				pendingDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
				return;
			}
			obj.OnDestroyed();
		}

		internal virtual void OnDestroyed()
		{
			destroyed = true;
		}

		internal static void RunPendingDestroys()
		{
			foreach (var pending in pendingDestroys.Where(p => p.Key <= Time.time).ToList())
			{
				pendingDestroys.Remove(pending);
				Destroy(pending.Value);
			}
		}

		/// <summary>Loading a scene ends every object of the old one.</summary>
		internal static void DestroySceneObjects()
		{
			foreach (GameObject obj in sceneObjects.ToList())
				Destroy(obj);
			sceneObjects.Clear();
			pendingDestroys.Clear();
		}

		public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

		/// <summary>Copies a game object with its children and components, named "name(Clone)".</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			// Only a GameObject can be copied, since any other Object fails this cast, whereas
			// Unity's Instantiate copies any Object.
			var source = (GameObject)(Object)original;
			GameObject copy = source.Copy(parent);
			copy.name = source.name + "(Clone)";
			return (T)(Object)copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject obj in sceneObjects)
			{
				if (obj && obj.GetComponent(typeof(T)) is T found)
					return found;
			}
			return null;
		}

		public override string ToString() => name;
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool IsDestroyed => destroyed || (!ReferenceEquals(gameObject, null) && gameObject.destroyed);

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

		internal override void OnDestroyed()
		{
			base.OnDestroyed();
			gameObject?.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
		{
			Coroutine.Run(routine);
			return new Coroutine();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public int layer { get; set; }
		public bool activeSelf { get; private set; } = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) => ForbidWhileConstructing("GameObject");

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene)
				sceneObjects.Add(this);
		}

		/// <summary>
		/// Only the flag changes: unlike Unity, no OnEnable or OnDisable runs, and GameObject.Find
		/// still returns inactive objects.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		[ThreadStatic] static int constructing;

		/// <summary>As in the engine, a component's constructor and field initialisers may not create or find objects.</summary>
		static void ForbidWhileConstructing(string call)
		{
			if (constructing > 0)
				throw new UnityException(call + " is not allowed to be called from a MonoBehaviour constructor, call it in Awake or Start instead.");
		}

		public Component AddComponent(Type type)
		{
			constructing++;
			Component component;
			try { component = (Component)Activator.CreateInstance(type, true); }
			finally { constructing--; }
			component.gameObject = this;
			components.Add(component);
			type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(true).FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(GameObject obj, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !obj.activeSelf)
				return;
			found.AddRange(obj.components.OfType<T>());
			foreach (Transform child in obj.transform.children)
				Collect(child.gameObject, found, includeInactive);
		}

		public static GameObject Find(string name)
		{
			ForbidWhileConstructing("Find");
			return sceneObjects.FirstOrDefault(o => o && o.name == name);
		}

		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(name) { layer = layer, activeSelf = activeSelf };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			copy.transform.SetParent(parent);
			// Components are shallow MemberwiseClone copies and get no Awake call, unlike Unity's
			// Instantiate, so their reference fields still point at the original's objects.
			foreach (Component component in components.Where(c => !(c is Transform)))
			{
				var clone = (Component)component.MemberwiseCloneComponent();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal override void OnDestroyed()
		{
			base.OnDestroyed();
			foreach (Transform child in transform.children.ToList())
				Destroy(child.gameObject);
			transform.SetParent(null);
			sceneObjects.Remove(this);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; }

		public Vector3 position
		{
			// Unity folds the parent's rotation and scale into the world position, but here parent
			// positions are only added, so rotation and localScale never change it.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		/// <summary>Walks child names; a path such as "Anim/Body" walks one name a level.</summary>
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current.children.FirstOrDefault(c => c.gameObject.name == part);
				if (current == null)
					return null;
			}
			return current;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public sealed class Coroutine
	{
		/// <summary>Runs a coroutine to its end at once, stepping into every IEnumerator it yields.</summary>
		internal static void Run(System.Collections.IEnumerator routine)
		{
			var stack = new Stack<System.Collections.IEnumerator>();
			stack.Push(routine);
			while (stack.Count > 0)
			{
				System.Collections.IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					continue;
				}
				if (top.Current is System.Collections.IEnumerator nested)
					stack.Push(nested);
				else if (top.Current is YieldInstruction wait)
					Time.Advance(wait.seconds);
			}
		}
	}

	public class YieldInstruction
	{
		internal float seconds;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
		public WaitForEndOfFrame() => seconds = Time.deltaTime;
	}
}

namespace UnityEngine
{
	static class CloneHelper
	{
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static object MemberwiseCloneComponent(this Component component) => memberwiseClone.Invoke(component, null);
	}
}
