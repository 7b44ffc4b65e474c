// Stand-in for the engine's Input: mouse (also driven by the first finger), touches, keys, buttons, axes and orientation, set by the host and read by scripts per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static float mouseX, mouseY;
		static bool held, frameHeld, mouseDown, mouseUp;
		static Vector2[] fingers = new Vector2[0];
		static Touch[] current = new Touch[0];
		static HashSet<string> queued = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		// Host side.
		public static DeviceOrientation deviceOrientation { get; set; }
		public static void SetMouse(float x, float y, bool held) { mouseX = x; mouseY = y; Input.held = held; }
		public static void SetTouches(Vector2[] positions) { fingers = positions == null ? new Vector2[0] : (Vector2[])positions.Clone(); }
		public static void PressKey(string name) { queued.Add("k" + name.ToLowerInvariant()); }
		public static void PressButton(string name) { queued.Add("b" + name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void Clear()
		{
			mouseX = mouseY = 0;
			held = frameHeld = mouseDown = mouseUp = false;
			fingers = new Vector2[0];
			current = new Touch[0];
			queued.Clear(); down.Clear(); up.Clear(); axes.Clear();
			deviceOrientation = DeviceOrientation.Unknown;
		}

		internal static void BeginFrame()
		{
			// As the engine does by default, the first finger also acts as mouse button 0.
			if (fingers.Length > 0) { mouseX = fingers[0].x; mouseY = fingers[0].y; }
			bool pressed = held || fingers.Length > 0;
			mouseDown = pressed && !frameHeld;
			mouseUp = !pressed && frameHeld;
			frameHeld = pressed;
			up = down;
			down = queued;
			queued = new HashSet<string>();
			// A lifted finger is dropped at once and never reported with TouchPhase.Ended, unlike
			// Unity, which reports the Ended phase for one frame.
			var t = new Touch[fingers.Length];
			for (int i = 0; i < t.Length; i++)
			{
				Vector2 p = fingers[i];
				t[i].fingerId = i;
				t[i].position = p;
				if (i >= current.Length) { t[i].phase = TouchPhase.Began; continue; }
				t[i].deltaPosition = new Vector2(p.x - current[i].position.x, p.y - current[i].position.y);
				t[i].phase = t[i].deltaPosition.x != 0 || t[i].deltaPosition.y != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
			}
			current = t;
		}

		// Script side.
		public static Vector3 mousePosition => new Vector3(mouseX, mouseY, 0);
		/// <summary>
		/// Only button 0 is tracked, so buttons 1 and 2 always read false here, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && frameHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static int touchCount => current.Length;
		public static Touch GetTouch(int index) { return current[index]; }
		public static Touch[] touches => (Touch[])current.Clone();
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		/// <summary>
		/// GetButton reads the same one-frame set as GetButtonDown, so it is true only on the frame
		/// of the press, unlike Unity, where it stays true while the button is held.
		/// </summary>
		public static bool GetButton(string buttonName) { return down.Contains("b" + buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains("b" + buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains("b" + buttonName); }
		/// <summary>
		/// GetKey is likewise true only on the frame the key was pressed, not for as long as it is
		/// held as in Unity.
		/// </summary>
		public static bool GetKey(string name) { return down.Contains("k" + name.ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return down.Contains("k" + name.ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return up.Contains("k" + name.ToLowerInvariant()); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		static string Name(KeyCode key) { return key.ToString().Replace("Arrow", ""); }
	}
}
