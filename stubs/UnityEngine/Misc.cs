// Stand-in for the game engine's UnityEngine API (Debug, Application, Screen, Handheld, Gizmos, GUILayout,
// ScriptableObject): logs are one plain line each on standard output; drawing calls do nothing.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown = 42
	}

	public static class Debug
	{
		/// <summary>
		/// Always false in this stub; Unity returns true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message, Object context) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		public static void LogError(object message, Object context) { Console.WriteLine(message); }
		public static void LogException(Exception exception) { Console.WriteLine(exception); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		/// <summary>
		/// Does nothing in this stub; Unity pauses the editor.
		/// </summary>
		public static void Break() { }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Fixed at false in this stub; Unity returns true when running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static void OpenURL(string url) { Console.WriteLine("[Application.OpenURL] " + url); }
		public static void Quit() { Console.WriteLine("[Application.Quit]"); }
	}

	public static class Screen
	{
		/// <summary>
		/// Plain settable fields with fixed start values in this stub; Unity's width and height are
		/// read-only and report the real screen size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout;
		public static float dpi = 160f;
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[Handheld.Vibrate]"); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}
}
