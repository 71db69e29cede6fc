// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, scripts and
// coroutines, with the documented behaviour of the members that the app's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return o != null && o.alive; }

		public override string ToString() { return name; }

		/// <summary>Destroys a GameObject at the end of the frame, as Unity does.</summary>
		public static void Destroy(Object obj) { Player.destroyQueue.Add((GameObject)obj); }

		/// <summary>
		/// Only a GameObject is accepted here, so a component argument throws InvalidCastException;
		/// Unity also takes a component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keepOnLoad = true; }

		/// <summary>
		/// Copies a GameObject with its children and its scripts' public fields; references inside
		/// the copied tree point to the copies. The copy's Awake runs at once when it is active.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree((GameObject)original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				// Only scripts get their fields copied, so other components such as an AudioSource
				// start with a null clip and volume 1 in the copy; Unity copies their serialized
				// state too.
				if (pair.Key is MonoBehaviour) Serializer.CopyFields(pair.Key, pair.Value, map);
			}
			Player.AwakeTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var made = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(made);
				if (c is Behaviour) ((Behaviour)made).enabled = ((Behaviour)c).enabled;
				map[c] = made;
			}
			foreach (Transform child in source.transform.children.ToArray()) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Player.objects.ToArray())
			{
				if (!go.alive || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;

		public bool activeSelf { get; internal set; }

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			Attach(transform);
			Player.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			// Only Awake of scripts not yet woken runs here; Unity also calls OnEnable on
			// activation and OnDisable when the object is set inactive.
			if (value) Player.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Serializer.Init(c);
			if (c is MonoBehaviour && activeInHierarchy && !Player.loading) Player.Awake(c as MonoBehaviour);
			return c;
		}

		/// <summary>Finds a component of type T or of a subclass.</summary>
		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}

		/// <summary>Depth first over active objects, this one first.</summary>
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>Calls the method on every script of the object, enabled or not.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				// A missing method is skipped silently here; Unity's default for SendMessage logs
				// an error when no script receives it.
				if (c is MonoBehaviour && c.alive) Player.Call((MonoBehaviour)c, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Player.objects) if (go.alive && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool alive { get { return !destroyed && gameObject.alive; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Local position, rotation and scale are kept when reparenting, so the world
				// placement changes; Unity's parent setter keeps the world placement instead.
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform FindChild(string name) { return children.Find(c => c.name == name); }

		/// <summary>
		/// Euler angles are added here, which matches Unity's rotation only about a single axis;
		/// Unity composes the rotations as quaternions.
		/// </summary>
		public void Rotate(Vector3 eulers) { localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the routine at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			Player.routines.Add(co);
			Player.Step(co);
			return co;
		}

		/// <summary>Stops only coroutines started by name; the scripts start none that way.</summary>
		public void StopCoroutine(string methodName) { }

		public void StopAllCoroutines() { Player.routines.RemoveAll(co => co.owner == this); }

		public void Invoke(string methodName, float time)
		{
			Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, due = Time.time + time });
		}

		public bool IsInvoking(string methodName) { return Player.invokes.Exists(i => i.owner == this && i.method == methodName); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int resumeFrame;
		internal float resumeTime;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// RequireComponent has no effect in this stub; Unity adds the required component when the
	/// script is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	/// <summary>What Unity's serializer does to a script's public fields.</summary>
	static class Serializer
	{
		static IEnumerable<FieldInfo> Fields(object o)
		{
			foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!f.IsInitOnly && !f.IsLiteral) yield return f;
			}
		}

		/// <summary>Serialized strings, lists and arrays are never null.</summary>
		internal static void Init(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (FieldInfo f in Fields(c))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}

		internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from))
			{
				object value = f.GetValue(from);
				if (value is Object && map.ContainsKey((Object)value)) value = map[(Object)value];
				else if (value is Array) value = ((Array)value).Clone();
				else if (value is IList) value = Activator.CreateInstance(f.FieldType, value);
				f.SetValue(to, value);
			}
		}
	}
}
