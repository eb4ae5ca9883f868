// Stand-in for the Unity engine's static services: Time (a fixed step a frame), Screen,
// Application, Input, SystemInfo and QualitySettings as plain settable values, Debug with a kept
// log, and GUI whose buttons the host can press by their text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void Advance(float iStep)
		{
			unscaledDeltaTime = iStep;
			deltaTime = iStep * timeScale;
			time += deltaTime;
			realtimeSinceStartup += iStep;
		}

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = unscaledDeltaTime = 0;
			timeScale = 1f;
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
		public static float dpi = 160f;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor;
		public static int targetFrameRate = -1;
		public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
		/// <summary>True once a script has asked to quit; the host ends its run on it.</summary>
		public static bool QuitRequested { get; private set; }
		/// <summary>Every URL a script asked to open, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		public static void Quit() { QuitRequested = true; }
		public static void OpenURL(string iUrl) { OpenedURLs.Add(iUrl); }
		internal static void Reset() { QuitRequested = false; OpenedURLs.Clear(); }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize = 2048;
		public static string deviceUniqueIdentifier = "device-0001";
		public static string deviceModel = "Host";
	}

	public static class QualitySettings
	{
		static int sLevel = 1;
		public static int masterTextureLimit;
		public static string[] names = { "Fastest", "Fast" };
		public static int GetQualityLevel() { return sLevel; }
		public static void SetQualityLevel(int iLevel) { sLevel = iLevel; }
		public static void SetQualityLevel(int iLevel, bool iApplyExpensive) { sLevel = iLevel; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum IMECompositionMode { Auto = 0, On = 1, Off = 2 }

	public static class Input
	{
		public static IMECompositionMode imeCompositionMode;

		static KeyCode sKeyDown;

		/// <summary>True in the frame after the host pressed the key.</summary>
		public static bool GetKeyDown(KeyCode iKey) { return iKey != KeyCode.None && iKey == sKeyDown; }
		/// <summary>The host presses a device key; it is down for the next frame only.</summary>
		public static void PressKey(KeyCode iKey) { sKeyDown = iKey; }
		internal static void EndFrame() { sKeyDown = KeyCode.None; }
	}

	public class TouchScreenKeyboard
	{
		public static bool hideInput;
		public string text = string.Empty;
		public bool active;
		public bool done;
	}

	public static class Debug
	{
		/// <summary>Every line logged, newest last, with "Error: " before errors and exceptions.</summary>
		public static readonly List<string> Lines = new List<string>();
		/// <summary>When set, each line is also written here (the host points it at the console).</summary>
		public static Action<string> Echo;

		static void Add(string iLine)
		{
			lock (Lines)
			{
				if (Lines.Count > 5000) Lines.RemoveRange(0, 1000);
				Lines.Add(iLine);
			}
			if (Echo != null) Echo(iLine);
		}

		public static IEnumerable<string> Errors
		{
			get { lock (Lines) return Lines.FindAll(l => l.StartsWith("Error: ")); }
		}

		public static void Log(object iMessage) { Add(iMessage == null ? "Null" : iMessage.ToString()); }
		public static void Log(object iMessage, Object iContext) { Log(iMessage); }
		public static void LogError(object iMessage) { Add("Error: " + iMessage); }
		public static void LogException(Exception iEx) { Add("Error: " + iEx); }
		public static void Break() { }
	}

	/// <summary>The immediate-mode GUI: each frame records the controls drawn; a control pressed by the host answers true once.</summary>
	public static class GUI
	{
		static readonly List<string> sDrawn = new List<string>();
		static readonly HashSet<string> sPressed = new HashSet<string>();
		static readonly Dictionary<string, string> sTyped = new Dictionary<string, string>();
		/// <summary>The texts of the controls drawn in the last frame.</summary>
		public static string[] LastDrawn { get; private set; } = new string[0];

		public static void Press(string iText) { sPressed.Add(iText); }
		public static void Type(int iIndex, string iText) { sTyped["field" + iIndex] = iText; }

		internal static void BeginFrame() { sDrawn.Clear(); }
		internal static void EndFrame()
		{
			LastDrawn = sDrawn.ToArray();
			sPressed.Clear();
			sTyped.Clear();
		}

		public static bool Button(Rect iRect, string iText)
		{
			sDrawn.Add("[" + iText + "]");
			return sPressed.Remove(iText);
		}

		public static string TextField(Rect iRect, string iText)
		{
			string aKey = "field" + sDrawn.FindAll(s => s.StartsWith("<")).Count;
			sDrawn.Add("<" + iText + ">");
			string aTyped;
			return sTyped.TryGetValue(aKey, out aTyped) ? aTyped : iText;
		}

		public static void Label(Rect iRect, string iText) { sDrawn.Add(iText); }
		public static void Box(Rect iRect, string iText) { sDrawn.Add(iText); }
	}
}
