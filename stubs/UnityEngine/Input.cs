// Stand-in for the game engine's UnityEngine API (Input): touches, mouse and keys are set by the host
// (SetTouches / SetMouse / SetKey) and stay until set again; Down/Up compare with the previous frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int fingerId { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		LeftShift = 304, LeftControl = 306, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static Vector3 mMouse;
		static bool mouseNow, mouseBefore;
		static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		public static bool multiTouchEnabled = true;

		public static void SetTouches(params Touch[] t) { touches = t ?? new Touch[0]; }

		public static void SetMouse(Vector3 position, bool pressed) { mMouse = position; mouseNow = pressed; }

		public static void SetKey(KeyCode key, bool pressed) { if (pressed) keysNow.Add(key); else keysNow.Remove(key); }

		internal static void EndFrame()
		{
			mouseBefore = mouseNow;
			keysBefore.Clear();
			keysBefore.UnionWith(keysNow);
		}

		internal static void Reset()
		{
			touches = new Touch[0];
			mMouse = Vector3.zero;
			mouseNow = mouseBefore = false;
			keysNow.Clear(); keysBefore.Clear();
		}

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get { return mMouse; } }

		static bool Key(KeyCode k, HashSet<KeyCode> set, bool mouse)
		{
			return k == KeyCode.Mouse0 ? mouse : set.Contains(k);
		}

		/// <summary>
		/// Only button 0 is tracked, so buttons 1 and 2 always read false, unlike Unity, which
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseNow; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseNow && !mouseBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseNow && mouseBefore; }
		public static bool GetKey(KeyCode key) { return Key(key, keysNow, mouseNow); }
		public static bool GetKeyDown(KeyCode key) { return Key(key, keysNow, mouseNow) && !Key(key, keysBefore, mouseBefore); }
		public static bool GetKeyUp(KeyCode key) { return !Key(key, keysNow, mouseNow) && Key(key, keysBefore, mouseBefore); }
		/// <summary>
		/// This axis and GetButton below always give 0 and false in this stub, unlike Unity, which
		/// reads them from the input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetButton(string buttonName) { return false; }
	}
}
