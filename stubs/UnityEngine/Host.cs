// Stand-in for the engine (not the engine itself). This file holds the host's side: what the
// player program uses to drive the stand-in (reset the world, register scenes, make prefabs, step
// frames, move and press the mouse, read the recorded screen, quit), apart from the engine's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>One thing drawn by the GUI in a frame, with its absolute rect.</summary>
	public class GuiItem
	{
		public string kind, text, picture;
		public Rect rect;
	}

	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static bool makingPrefab, building, quitSent;
		internal static List<GuiItem> drawing = new List<GuiItem>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int pendingScene = -1;
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		/// <summary>Everything the GUI drew in the last frame.</summary>
		public static List<GuiItem> screen = new List<GuiItem>();
		public static bool quit;
		public static Action<string> output = Console.WriteLine;

		public static void Reset(string dataPath, int seed)
		{
			objects.Clear(); destroyQueue.Clear(); routines.Clear(); scenes.Clear(); screen.Clear();
			pendingScene = -1; quit = quitSent = false;
			Time.time = 0;
			Application.dataPath = dataPath;
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			Screen.width = 1024; Screen.height = 768; Screen.fullScreen = true;
			Random.InitState(seed);
			Input.Clear();
		}

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>A prefab is an asset: never found, hit or sent messages.</summary>
		public static GameObject MakePrefab(string name, string tag, params Type[] components)
		{
			makingPrefab = true;
			try
			{
				var go = new GameObject(name) { tag = tag };
				foreach (Type t in components) go.AddComponent(t);
				return go;
			}
			finally { makingPrefab = false; }
		}

		public static void AddChild(GameObject parent, GameObject child)
		{
			child.transform.Attach(parent.transform);
			if (parent.prefab && !child.prefab) { child.prefab = true; objects.Remove(child); }
		}

		public static void Start() { Load(0, false); }

		internal static void RequestLoad(string name)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it is not added to the build settings.");
			else pendingScene = i;
		}
		internal static void RequestLoad(int index) { pendingScene = index; }

		static void Load(int index, bool notify)
		{
			pendingScene = -1;
			foreach (GameObject go in objects.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			int first = objects.Count;
			building = true;
			try { scenes[index].Value(); }
			finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToList()) AwakeTree(go);
			if (notify)
				foreach (GameObject go in Live()) SendTo(go, "OnLevelWasLoaded", index);
		}

		internal static void AwakeTree(GameObject root)
		{
			if (building || root.prefab) return;
			foreach (Transform t in root.transform.Tree().ToList())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components.ToList())
					if (c is MonoBehaviour m && !m.awoken && !m.destroyed) { m.awoken = true; Call(m, "Awake", null); }
			}
		}

		internal static List<GameObject> Live() { return objects.Where(o => !o.destroyed && o.activeInHierarchy).ToList(); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in Live())
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour m && m.awoken) yield return m;
		}

		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		static void Phase(string message)
		{
			foreach (MonoBehaviour m in Behaviours().ToList())
				if (m.started && Runs(m)) Call(m, message, null);
		}

		/// <summary>One frame, in the engine's order; time moves on by a fixed 0.02 s.</summary>
		public static void Frame()
		{
			if (pendingScene >= 0) Load(pendingScene, true);
			foreach (MonoBehaviour m in Behaviours().ToList())
				if (!m.started && Runs(m)) { m.started = true; Call(m, "Start", null); }
			// FixedUpdate runs exactly once per frame here, right before Update. Unity instead
			// runs it zero or more times per frame, depending on how much time has passed against
			// its fixed timestep.
			Phase("FixedUpdate");
			Phase("Update");
			foreach (GameObject go in Live())
				foreach (Animator a in go.components.OfType<Animator>()) a.Advance(Time.deltaTime);
			foreach (Coroutine r in routines.ToList())
				if (!r.done && Runs(r.owner) && Time.time >= r.wakeAt - 0.0001f) Step(r);
			routines.RemoveAll(r => r.done || r.owner.destroyed);
			Phase("LateUpdate");
			drawing = new List<GuiItem>();
			GUI.BeginFrame();
			Phase("OnGUI");
			GUI.EndFrame();
			screen = drawing;
			Input.EndFrame();
			FlushDestroys();
			Time.time += Time.deltaTime;
			if (quit && !quitSent) SendQuit();
		}

		internal static void Step(Coroutine r)
		{
			try
			{
				if (!r.routine.MoveNext()) { r.done = true; return; }
				// Only WaitForSeconds is recognised here. Any other yielded value, including a
				// nested Coroutine, resumes after one 0.02 s frame, whereas Unity waits for a
				// yielded Coroutine to finish. Example: yield return new WaitForSeconds(0.5f) at
				// time 1.0 sets wakeAt to 1.5, and the routine steps again on the first frame
				// whose time reaches 1.4999.
				var wait = r.routine.Current as WaitForSeconds;
				r.wakeAt = Time.time + (wait != null ? wait.seconds : Time.deltaTime);
			}
			catch (Exception e) { r.done = true; Report(e); }
		}

		static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o.destroyed) continue;
				if (o is GameObject go) DestroyNow(go);
				else if (o is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy", null);
				}
				else o.destroyed = true;
			}
		}

		static void DestroyNow(GameObject go)
		{
			List<Transform> tree = go.transform.Tree().ToList();
			foreach (Transform t in tree) t.gameObject.destroyed = true;
			foreach (Transform t in tree)
				foreach (Component c in t.gameObject.components.ToList())
				{
					c.destroyed = true;
					if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy", null);
				}
			go.transform.Attach(null);
			foreach (Transform t in tree) objects.Remove(t.gameObject);
		}

		internal static void SendTo(GameObject go, string method, object arg)
		{
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour m && !m.destroyed) Call(m, method, arg);
		}

		static MethodInfo[] Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out MethodInfo[] found))
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).ToArray();
					if (found.Length > 0) break;
				}
				methods[key] = found ?? new MethodInfo[0];
			}
			return methods[key];
		}

		/// <summary>Calls a message by name, with the argument when the method takes one.</summary>
		internal static void Call(MonoBehaviour m, string name, object arg)
		{
			MethodInfo[] found = Find(m.GetType(), name);
			if (found.Length == 0) return;
			MethodInfo withArg = found.FirstOrDefault(f => f.GetParameters().Length == 1);
			MethodInfo without = found.FirstOrDefault(f => f.GetParameters().Length == 0);
			try
			{
				if (withArg != null && (arg != null || without == null))
					withArg.Invoke(m, new[] { arg ?? DefaultOf(withArg.GetParameters()[0].ParameterType) });
				else without.Invoke(m, null);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		/// <summary>An exception in a message is printed as the engine's console would, and play goes on.</summary>
		static void Report(Exception e)
		{
			// Only the first stack line outside System is printed, where Unity's console shows the
			// whole trace.
			string[] stack = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).ToArray();
			string where = stack.FirstOrDefault(l => !l.StartsWith("at System.")) ?? stack.FirstOrDefault();
			output(e.GetType().Name + ": " + e.Message + "\n  " + where);
		}

		public static void MoveMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void MouseDown() { Input.Press(true); }
		public static void MouseUp() { Input.Press(false); }

		public static void Quit()
		{
			quit = true;
			if (!quitSent) SendQuit();
		}

		static void SendQuit()
		{
			quitSent = true;
			foreach (GameObject go in Live()) SendTo(go, "OnApplicationQuit", null);
		}
	}

	static class Serialization
	{
		static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) yield return f;
		}

		/// <summary>Serialized strings, arrays, lists, styles and [Serializable] classes are never null.</summary>
		internal static void Defaults(object o, int depth)
		{
			if (depth > 4) return;
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				object v = f.GetValue(o);
				if (v == null) f.SetValue(o, Make(f.FieldType, depth));
				else if (Nested(f.FieldType)) Defaults(v, depth + 1);
			}
		}

		static bool Nested(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
				&& (t == typeof(GUIStyle) || t == typeof(GUISkin) || t == typeof(RectOffset) || t.IsDefined(typeof(SerializableAttribute), false));
		}

		static object Make(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (!Nested(t)) return null;
			object o = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
			Defaults(o, depth + 1);
			return o;
		}

		/// <summary>References into the copied hierarchy point at the copies.</summary>
		internal static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(source.GetType()))
			{
				object v = f.GetValue(source);
				if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
				f.SetValue(copy, v);
			}
		}
	}
}
