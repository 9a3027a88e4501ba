// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	// Holds the state that the start sets; the first mouse button also stands for the first finger, as on a phone.
	public static class Input
	{
		static readonly bool[] buttons = new bool[3];
		static readonly bool[] lastButtons = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static Vector3 lastTouchPosition;

		public static Vector3 mousePosition { get; set; }

		public static void SetMouseButton(int button, bool down)
		{
			buttons[button] = down;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
				keys.Add(key);
			else
				keys.Remove(key);
		}

		public static bool GetMouseButton(int button)
		{
			return buttons[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return buttons[button] && !lastButtons[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return !buttons[button] && lastButtons[button];
		}

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key) && !lastKeys.Contains(key);
		}

		public static int touchCount { get { return buttons[0] || lastButtons[0] ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount)
				throw new System.ArgumentException("Index out of bounds.");
			TouchPhase phase = GetMouseButtonDown(0) ? TouchPhase.Began : GetMouseButtonUp(0) ? TouchPhase.Ended
				: mousePosition == lastTouchPosition ? TouchPhase.Stationary : TouchPhase.Moved;
			return new Touch { fingerId = 0, phase = phase, position = new Vector2(mousePosition.x, mousePosition.y) };
		}

		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

		internal static void EndFrame()
		{
			buttons.CopyTo(lastButtons, 0);
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			lastTouchPosition = mousePosition;
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		S = 115,
		Alpha1 = 49
	}
}
