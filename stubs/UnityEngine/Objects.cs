// Stand-in for the engine (not the engine itself): objects, components, transforms and the
// messages the scripts rely on, as ENGINE.md describes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { if (!IsNull(obj)) Host.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map)
				if (pair.Key is MonoBehaviour) Serialization.CopyFields(pair.Key, pair.Value, map);
			Host.AwakeTree(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			map[source] = go;
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			go.transform.rotation = source.transform.rotation;
			go.transform.eulerAngles = source.transform.eulerAngles;
			if (parent != null) go.transform.Attach(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.CloneEngine();
				copy.gameObject = go;
				if (copy is MonoBehaviour) Serialization.Defaults(copy, 0);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept, prefab;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			prefab = Host.makingPrefab;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (!prefab) Host.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Neither value sends OnEnable or OnDisable here, whereas Unity sends them when an
		/// object's activity changes; activating only wakes components that have not yet had Awake.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value && !prefab) Host.AwakeTree(this);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Serialization.Defaults(c, 0);
			if (!prefab && !Host.building) Host.AwakeTree(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && Ancestry(c.GetType()).Any(t => t.Name == type));
		}
		static IEnumerable<Type> Ancestry(Type t) { for (; t != null; t = t.BaseType) yield return t; }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		public void BroadcastMessage(string method) { BroadcastMessage(method, null); }
		/// <summary>
		/// A method that no component implements is skipped silently here, whereas Unity's
		/// BroadcastMessage without options requires a receiver and logs an error.
		/// </summary>
		public void BroadcastMessage(string method, object arg)
		{
			foreach (Transform t in transform.Tree().ToList())
				if (t.gameObject.activeInHierarchy) Host.SendTo(t.gameObject, method, arg);
		}
		public void SendMessageUpwards(string method, object arg)
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) Host.SendTo(t.gameObject, method, arg);
		}

		/// <summary>
		/// Only an exact name match is found here, while Unity also takes a path with '/' to search
		/// down a hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(o => o.name == name); }
		public static GameObject FindWithTag(string tag) { return Host.Live().FirstOrDefault(o => o.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		internal virtual Component CloneEngine() { var c = (Component)MemberwiseClone(); c.destroyed = false; return c; }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so switching it sends no OnEnable or OnDisable, unlike Unity's
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message) { Debug.Log(message); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var r = new Coroutine { owner = this, routine = routine };
			Host.routines.Add(r);
			Host.Step(r);
			return r;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeAt;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Kept apart from rotation here: setting one leaves the other unchanged, while in Unity
		/// eulerAngles is read from and written to rotation.
		/// </summary>
		public Vector3 eulerAngles;

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}
		// A child's world position is its parent's position + the parent's world scale x its local position.
		public Vector3 position
		{
			// Rotation is ignored here, unlike Unity, where the parent's rotation also turns the
			// child's offset. Example: a parent at (10,0,0) with lossyScale (2,2,2) and a child at
			// localPosition (1,1,0) gives a world position of (12,2,0).
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Div(value - _parent.position, _parent.lossyScale); }
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }

		// Setting the parent keeps the world position and the world scale.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position, lossy = lossyScale;
				Attach(value);
				position = world;
				localScale = _parent == null ? lossy : Div(lossy, _parent.lossyScale);
			}
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		internal void Attach(Transform value)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform t in c.Tree()) yield return t;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}
