// Stand-in for the Unity player and engine services (UnityEngine): scene loads, the frame loop with
// its fixed 0.02 s frames, Application, Time, Screen, Input, Camera, Debug, PlayerPrefs, Resources
// and Random. Player is what the host drives; the rest behaves as Unity documents it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The player loop, driven by the host.</summary>
	public static class Player
	{
		public const float FrameTime = 0.02f;

		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyQueue = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool loading;
		internal static int frame;
		static List<string> sceneNames = new List<string>();
		static List<Action> builders = new List<Action>();
		static int pendingLevel = -1;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		/// <summary>Registers the next scene index with the code that builds its objects.</summary>
		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			builders.Add(build);
		}

		internal static int SceneIndex(string name) { return sceneNames.IndexOf(name); }

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= builders.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = index;
		}

		/// <summary>Ends the current scene's objects, builds the scene, then wakes its active objects.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject go in objects.ToArray()) if (!go.keepOnLoad) Kill(go);
			Application.loadedLevel = index;
			loading = true;
			builders[index]();
			loading = false;
			foreach (GameObject go in objects.ToArray()) if (go.alive && go.activeInHierarchy) Wake(go);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (Component c in go.components)
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.awoken) Call(mb, "OnDestroy", null);
			}
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
			routines.RemoveAll(co => co.owner.gameObject == go);
			invokes.RemoveAll(i => i.owner.gameObject == go);
		}

		static void Wake(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken) Awake(mb);
			}
		}

		internal static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake", null);
		}

		/// <summary>Wakes the scripts of an object and its children that are now active.</summary>
		internal static void AwakeTree(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			Wake(go);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 2) { found = m; break; }
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a script's method by name; an exception is logged and the frame goes on.</summary>
		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			var values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				object a = args != null && i < args.Length ? args[i] : null;
				if (a is string && ps[i].ParameterType != typeof(string)) a = Convert.ChangeType(a, ps[i].ParameterType);
				values[i] = a ?? (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
			}
			try
			{
				return m.Invoke(mb, values);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static bool Runs(MonoBehaviour mb) { return mb.alive && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Scripts()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			}
			return list;
		}

		/// <summary>Runs one 0.02 s frame.</summary>
		public static void Frame()
		{
			frame++;
			Microphone.Fill();
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour mb in scripts)
			{
				if (Runs(mb) && mb.awoken && !mb.started) { mb.started = true; Call(mb, "Start", null); }
			}
			foreach (MonoBehaviour mb in scripts) if (Runs(mb) && mb.started) Call(mb, "FixedUpdate", null);
			foreach (MonoBehaviour mb in scripts) if (Runs(mb) && mb.started) Call(mb, "Update", null);
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Remove(i)) continue;
				if (i.owner.alive) Call(i.owner, i.method, null);
			}
			foreach (Coroutine co in routines.ToArray())
			{
				// Coroutines here keep running while their object is inactive; Unity stops an
				// object's coroutines when it is deactivated.
				if (co.owner.alive && routines.Contains(co) && Ready(co)) Step(co);
			}
			AudioSource.Mix(scripts);
			foreach (GameObject go in destroyQueue.ToArray()) Kill(go);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadScene(level);
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait is WaitForSeconds) return Time.time >= co.resumeTime;
			if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
			if (co.wait is WWW) return ((WWW)co.wait).isDone;
			return frame >= co.resumeFrame;
		}

		internal static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					Finish(co);
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				Finish(co);
				return;
			}
			co.wait = co.routine.Current;
			co.resumeFrame = frame + 1;
			if (co.wait is WaitForSeconds) co.resumeTime = Time.time + ((WaitForSeconds)co.wait).seconds;
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			routines.Remove(co);
		}

		/// <summary>Finds an object by name, active or not.</summary>
		public static GameObject FindAny(string name)
		{
			return objects.Find(go => go.name == name);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The desktop player of the system the host runs on.</summary>
		public static RuntimePlatform platform { get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; } }

		public static bool runInBackground { get; set; }

		public static void LoadLevel(int index) { Player.RequestLoad(index); }

		public static void LoadLevel(string name) { Player.RequestLoad(Player.SceneIndex(name)); }

		public static void Quit() { Player.quit = true; }

		/// <summary>
		/// Only prints the URL; Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, Android, IPhonePlayer, LinuxPlayer, LinuxEditor }

	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Polish, Portuguese, Russian, Spanish }

	public static class Time
	{
		/// <summary>
		/// Game time counts fixed frames rather than real time, so frame 50 gives 50 × 0.02 = 1.0 s
		/// and deltaTime is always 0.02, unlike Unity.
		/// </summary>
		public static float time { get { return (float)(Player.frame * (double)Player.FrameTime); } }

		public static float deltaTime { get { return Player.FrameTime; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;

		public static int height { get; private set; } = 720;

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		/// <summary>
		/// The fullscreen argument is ignored here.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode { None, Backspace, Return, Escape, Space, Comma, Minus, Equals, C, G, H, O, Q, S, V, X, LeftAlt }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Keys and mouse button 0 as the host sets them for a frame.</summary>
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static KeyCode down;
		static bool mouseHeld, mouseDown, mouseUp;

		public static Vector3 mousePosition { get; private set; }

		public static bool multiTouchEnabled { get; set; }

		public static bool simulateMouseWithTouches { get; set; }

		/// <summary>
		/// Fixed at 0 here whatever the input; Unity reports the current touches.
		/// </summary>
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { return new Touch(); }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return key == down; }

		/// <summary>
		/// Only button 0 exists here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		/// <summary>Holds the keys for the next frame, the last one going down.</summary>
		public static void SetKeys(KeyCode[] keys)
		{
			held = new HashSet<KeyCode>(keys);
			// GetKeyDown stays true for the last key in every frame the host passes it again,
			// since nothing remembers the previous frame; Unity reports a key down only in the
			// frame it is pressed.
			down = keys.Length > 0 ? keys[keys.Length - 1] : KeyCode.None;
		}

		/// <summary>Moves the pointer for the next frame; "down" and "up" press and release it.</summary>
		public static void SetMouse(float x, float y, string action)
		{
			mousePosition = new Vector3(x, y, 0);
			mouseDown = action == "down";
			mouseUp = action == "up";
			if (mouseDown) mouseHeld = true;
			if (mouseUp) mouseHeld = false;
		}

		internal static void EndFrame()
		{
			held.Clear();
			down = KeyCode.None;
			mouseDown = mouseUp = false;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The Camera on the object named Main Camera.</summary>
		public static Camera main
		{
			get
			{
				// Found by object name here; Unity returns the first enabled camera tagged
				// MainCamera.
				GameObject go = GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>Orthographic and centred: half the screen height is one world unit.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float half = Screen.height / 2f;
			// The camera's position and size are ignored: on 1280×720 the point (1280, 360) maps
			// to (1.78, 0) wherever the camera stands; Unity uses the camera's transform and
			// projection.
			return new Vector3((position.x - Screen.width / 2f) / half, (position.y - half) / half, position.z);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }

		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void SetString(string key, string value) { values[key] = value; }

		public static void DeleteAll() { values.Clear(); }

		public static void Save() { }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Reads text files under the app's Resources folder, copied beside the program.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			// Only text files load here and any other asset type gives null, whereas Unity loads
			// other asset types as well.
			if (systemTypeInstance != typeof(TextAsset) || !Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
			{
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
