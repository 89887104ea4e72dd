// Stand-in of the Unity 4 engine's object model (no engine here): objects, game objects, components,
// transforms. Only what the scripts and the other stand-ins call; the frame step is in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Every game object created is added to GameObject.all, and Instantiate clones a hierarchy
	/// through a map from originals to copies. EngineHost carries out destruction, Awake, timers
	/// and coroutines.
	/// </summary>
	public class Object
	{
		public string name;

		internal bool destroyed;

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>A destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o) { return base.Equals(o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Takes effect at the end of the frame, with the children.</summary>
		public static void Destroy(Object obj) { EngineHost.destroys.Add(obj); }

		/// <summary>Active objects only.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in GameObject.all)
				if (g.activeInHierarchy)
					found.AddRange(g.components.FindAll(c => type.IsInstanceOfType(c)));
			return found.ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Copies the object with its children, tags, active flags, transforms and components with their public
		/// fields; references into the original's hierarchy point at the copy's own parts.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool building = EngineHost.building;
			EngineHost.building = true;
			GameObject copy = Clone(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform)
					continue;
				if (from is Behaviour)
					((Behaviour)pair.Value).enabled = ((Behaviour)from).enabled;
				// This copies only public fields, and each keeps the same reference unless it is
				// an Object or Object array, so a public List or float array is shared with the
				// original. Unity also copies [SerializeField] private fields and gives the copy
				// its own serialized lists and arrays.
				foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (!f.DeclaringType.IsAssignableFrom(typeof(MonoBehaviour)))
						f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			}
			EngineHost.building = building;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!building)
				EngineHost.Awaken(copy);
			return map[original];
		}

		static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			// The root copy keeps the source's name here, while Unity appends "(Clone)" to it.
			GameObject c = new GameObject(g.name);
			c.tag = g.tag;
			c.active = g.active;
			map[g] = c;
			map[g.transform] = c.transform;
			c.transform.SetParent(parent);
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localRotation = g.transform.localRotation;
			c.transform.localScale = g.transform.localScale;
			foreach (Component comp in g.components)
				if (!(comp is Transform))
					map[comp] = c.AddComponent(comp.GetType());
			foreach (Transform child in g.transform.children)
				Clone(child.gameObject, c.transform, map);
			return c;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped))
				return mapped;
			Object[] array = value as Object[];
			if (array == null)
				return value;
			Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++)
				copy.SetValue(Remap(array[i], map), i);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();

		internal bool active = true;

		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject() : this(null) { }

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>The first activation runs Awake.</summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value && !EngineHost.building)
				EngineHost.Awaken(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!EngineHost.building && activeInHierarchy)
				EngineHost.Awaken(this);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }

		/// <summary>Active objects only.</summary>
		public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Calls the named method after time seconds of game time.</summary>
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.timers.Add(new EngineHost.Timer { owner = this, due = Time.time + time, repeat = repeatRate, method = methodName });
		}

		/// <summary>Runs to the first yield; a WaitForSeconds resumes it after that much game time.</summary>
		public void StartCoroutine(IEnumerator routine) { EngineHost.Resume(this, routine); }
	}

	public class Transform : Component
	{
		Transform mParent;

		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Quaternion localRotation = Quaternion.identity;

		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position here ignores the parent's scale, unlike Unity.
			get { return mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition; }
			set { localPosition = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value)
		{
			if (mParent != null)
				mParent.children.Remove(this);
			mParent = value;
			if (value != null)
				value.children.Add(this);
		}

		/// <summary>
		/// A name with slashes is matched literally here, while Unity reads it as a path of
		/// children.
		/// </summary>
		public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }

		public Transform GetChild(int index) { return children[index]; }
	}
}
