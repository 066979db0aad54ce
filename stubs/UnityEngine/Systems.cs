// Stand-in for the engine (not the engine itself): time, screen, input, application, physics,
// camera, animator, sound and plain named assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 s here, unlike Unity, where it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen = true;
		public static Resolution[] resolutions
		{
			get
			{
				// A fixed list of five sizes here, where Unity lists what the display supports.
				int[] sizes = { 640, 480, 800, 600, 1024, 768, 1280, 800, 1920, 1080 };
				return Enumerable.Range(0, 5).Select(i => new Resolution { width = sizes[i * 2], height = sizes[i * 2 + 1] }).ToArray();
			}
		}
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public TouchPhase phase; }

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, down, up;
		internal static void Press(bool pressed)
		{
			if (pressed && !held) down = true;
			if (!pressed && held) up = true;
			held = pressed;
		}
		internal static void EndFrame() { down = up = false; }
		internal static void Clear() { held = down = up = false; mousePosition = Vector3.zero; }
		/// <summary>
		/// Only button 0 exists in this stub; every other button number always reads false.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, WindowsWebPlayer, OSXPlayer, OSXWebPlayer, LinuxPlayer, NaCl, Android, IPhonePlayer }

	public static class Application
	{
		public static string dataPath = "";
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always LinuxPlayer here, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isWebPlayer { get { return false; } }
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void LoadLevel(int index) { Host.RequestLoad(index); }
		public static void Quit() { Host.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.output(message == null ? "Null" : message.ToString()); }
	}

	public static class Gizmos
	{
		/// <summary>Editor drawing only; nothing is drawn in play.</summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component { public bool enabled = true; }

	/// <summary>A unit box scaled by the object's lossyScale around its position.</summary>
	public class BoxCollider : Collider
	{
		internal bool Holds(float x, float y)
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float hx = Math.Abs(s.x) / 2, hy = Math.Abs(s.y) / 2;
			return x >= p.x - hx && x < p.x + hx && y >= p.y - hy && y < p.y + hy;
		}
	}

	public static class Physics
	{
		/// <summary>Rays run along +z: every active box holding the origin's x/y, in creation order.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return Host.Live()
				.SelectMany(o => o.components.OfType<BoxCollider>())
				.Where(c => c.enabled && !c.destroyed && c.Holds(ray.origin.x, ray.origin.y))
				.Select(c => new RaycastHit { collider = c }).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// The first hit in creation order is returned here, not the nearest one as in Unity.
			RaycastHit[] hits = RaycastAll(ray);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}
	}

	/// <summary>An orthographic camera.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Color backgroundColor;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		float Unit { get { return 2 * orthographicSize / Screen.height; } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z), new Vector3(0, 0, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / Unit + Screen.width / 2f, (w.y - c.y) / Unit + Screen.height / 2f, w.z - c.z);
		}
	}

	public class AudioListener : Behaviour { }

	/// <summary>A list of states (full name, length in seconds), played in order; the last one stays.</summary>
	public class RuntimeAnimatorController : Object
	{
		public List<KeyValuePair<string, float>> states = new List<KeyValuePair<string, float>>();
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		int state;
		float stateTime;

		internal override Component CloneEngine()
		{
			var a = (Animator)base.CloneEngine();
			a.parameters = new Dictionary<string, object>();
			a.state = 0; a.stateTime = 0;
			return a;
		}
		/// <summary>
		/// Parameters are only stored here and never change the state, whereas in Unity they drive
		/// the controller's transitions.
		/// </summary>
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetInteger(string name, int value) { parameters[name] = value; }

		internal void Advance(float dt)
		{
			if (!enabled || runtimeAnimatorController == null || speed <= 0) return;
			var states = runtimeAnimatorController.states;
			stateTime += dt;
			while (state < states.Count - 1 && stateTime >= states[state].Value / speed)
			{
				stateTime -= states[state].Value / speed;
				state++;
			}
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			var states = runtimeAnimatorController == null ? null : runtimeAnimatorController.states;
			if (states == null || states.Count == 0) return new AnimatorStateInfo();
			return new AnimatorStateInfo { nameHash = StringToHash(states[Math.Min(state, states.Count - 1)].Key) };
		}
		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// <summary>The speaker: what is played is printed as a line.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		bool playing;
		float started;

		/// <summary>
		/// Pitch does not stretch the clip's playing time here, unlike Unity.
		/// </summary>
		public bool isPlaying { get { return playing && clip != null && Time.time < started + clip.length; } }
		public void Play()
		{
			playing = true;
			started = Time.time;
			if (clip != null) Host.output("sound: " + clip.name);
		}
		public void Stop() { playing = false; }
		/// <summary>
		/// volumeScale is ignored here; only the clip's name is printed.
		/// </summary>
		public void PlayOneShot(AudioClip one, float volumeScale)
		{
			if (one != null) Host.output("sound: " + one.name);
		}
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Sprite : Object
	{
		public Texture texture;
		public Rect textureRect = new Rect(0, 0, 64, 64);
	}

	public class Material : Object { }

	public class Font : Object
	{
		public int fontSize = 16;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
