// Stand-in for the Unity engine (4.x API): the application, the screen, time, input and logging.
// The player and the tests set the input; what Unity would show or hand to the phone is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, WP8Player = 20 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese = 6, English = 10 }

	public static class Application
	{
		/// <summary>
		/// The platform is always Android in this stub, whereas Unity reports the platform the game
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				// Only Chinese or English comes back here, read from LC_ALL or LANG, whereas Unity
				// reports the system's language from its full list.
				return lang.StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
			}
		}
		static string dataPath;
		/// <summary>The save folder; the player and the tests may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null) dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}
		public static int targetFrameRate = -1;
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevelAsync(index); }
		/// <summary>
		/// In this stub the URL is only printed, whereas Unity opens it with the system's browser
		/// or handler.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }
		/// <summary>
		/// Here Quit only prints and sets Engine.quitRequested, which stops Engine.Run, whereas
		/// Unity closes the player.
		/// </summary>
		public static void Quit() { Engine.Print("Quit"); Engine.quitRequested = true; }
	}

	public static class Screen
	{
		public static int width = 800, height = 1280;
		/// <summary>
		/// In this stub this is a plain field and setting it changes nothing, whereas in Unity it
		/// controls when the screen dims.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// This equals deltaTime here, whereas Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime = Engine.fixedStep;
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27, F12 = 293, JoystickButton2 = 332 }

	public static class Input
	{
		static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> touchList = new List<Touch>();
		static Vector2? heldFinger;
		static bool heldBegan, heldEnding;
		static readonly Queue<Event> pendingEvents = new Queue<Event>();
		static readonly Queue<Vector2?> pendingTaps = new Queue<Vector2?>();
		internal static Vector2? tap;
		internal static Event guiEvent;
		internal static string typedText;
		public static Vector3 acceleration;

		internal static void Reset()
		{
			keysNow.Clear(); keysNext.Clear(); axes.Clear(); touchList.Clear(); pendingEvents.Clear(); pendingTaps.Clear();
			heldFinger = null; tap = null; guiEvent = null; typedText = null; acceleration = Vector3.zero;
		}

		// The player's and the tests' side. Points are in GUI coordinates: x from the left, y from the top.
		public static void PressKey(KeyCode key) { keysNext.Add(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void Tap(Vector2 p)
		{
			// as in Unity, a button takes the click when the finger lifts
			pendingEvents.Enqueue(new Event { type = EventType.MouseDown, mousePosition = p });
			pendingTaps.Enqueue(null);
			pendingEvents.Enqueue(new Event { type = EventType.MouseUp, mousePosition = p });
			pendingTaps.Enqueue(p);
			TouchAt(p, TouchPhase.Began);
		}
		public static void Drag(Vector2 from, Vector2 to)
		{
			pendingEvents.Enqueue(new Event { type = EventType.MouseDown, mousePosition = from });
			pendingTaps.Enqueue(null);
			pendingEvents.Enqueue(new Event { type = EventType.MouseUp, mousePosition = to });
			pendingTaps.Enqueue(null);
		}
		public static void Hold(Vector2 p) { heldFinger = p; heldBegan = false; heldEnding = false; }
		public static void Release() { if (heldFinger != null) heldEnding = true; }
		public static void Type(string text) { typedText = text; }

		static Touch? queuedTap;
		static bool tapEnding;
		static void TouchAt(Vector2 p, TouchPhase phase) { queuedTap = new Touch { position = new Vector2(p.x, Screen.height - p.y), phase = phase }; }

		internal static void BeginFrame()
		{
			keysNow.Clear();
			foreach (var k in keysNext) keysNow.Add(k);
			keysNext.Clear();
			touchList.Clear();
			if (queuedTap != null)
			{
				var t = queuedTap.Value;
				if (tapEnding) { t.phase = TouchPhase.Ended; queuedTap = null; tapEnding = false; }
				else tapEnding = true;
				touchList.Add(t);
			}
			if (heldFinger != null)
			{
				var p = heldFinger.Value;
				var phase = !heldBegan ? TouchPhase.Began : heldEnding ? TouchPhase.Ended : TouchPhase.Stationary;
				heldBegan = true;
				touchList.Add(new Touch { position = new Vector2(p.x, Screen.height - p.y), phase = phase });
				if (heldEnding) heldFinger = null;
			}
			guiEvent = pendingEvents.Count > 0 ? pendingEvents.Dequeue() : null;
			tap = pendingTaps.Count > 0 ? pendingTaps.Dequeue() : null;
		}

		public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
	}

	public static class SystemInfo
	{
		/// <summary>Stable on one machine: a hash of the machine's id (or its name) and the user.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				using (var sha = SHA1.Create())
					return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(id + "/" + Environment.UserName)).Select(b => b.ToString("x2")));
			}
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("The phone vibrates"); }
	}
}
