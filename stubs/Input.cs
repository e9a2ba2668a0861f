// Stand-in for the engine's input (UnityEngine.Input, Event, KeyCode): the keys, mouse buttons and
// pad that the player's typed lines ask for, taking effect at the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	public enum EventType
	{
		KeyUp, MouseUp
	}

	public class Event
	{
		public static Event current;
		public EventType type;
		public KeyCode keyCode;
		public int button;
	}

	public static class Input
	{
		// Keys are held as KeyCodes and the pad's buttons as their names.
		static HashSet<object> held = new HashSet<object>();
		static HashSet<object> down = new HashSet<object>();
		static HashSet<object> up = new HashSet<object>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<Action> changes = new List<Action>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetButtonDown(string button) => down.Contains(button);
		public static bool GetButtonUp(string button) => up.Contains(button);

		public static float GetAxis(string axis)
		{
			float value;
			axes.TryGetValue(axis, out value);
			return value;
		}

		/// <summary>
		/// Asks for a key or mouse button (a KeyCode) or a pad button (its name) to go down or up.
		/// </summary>
		public static void Set(object input, bool isDown)
		{
			changes.Add(() =>
			{
				if(isDown && held.Add(input))
				{
					down.Add(input);
				}
				if(!isDown && held.Remove(input))
				{
					up.Add(input);
				}
			});
		}

		public static void SetAxis(string axis, float value)
		{
			changes.Add(() => axes[axis] = value);
		}

		internal static void Clear()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			axes.Clear();
			changes.Clear();
		}

		/// <summary>
		/// Applies the changes asked for and answers the key and mouse releases of this frame.
		/// </summary>
		internal static List<Event> NextFrame()
		{
			down.Clear();
			up.Clear();
			changes.ForEach(change => change());
			changes.Clear();
			List<Event> released = new List<Event>();
			foreach(object input in up)
			{
				if(input is KeyCode)
				{
					KeyCode key = (KeyCode)input;
					bool mouse = key >= KeyCode.Mouse0;
					released.Add(new Event { type = mouse ? EventType.MouseUp : EventType.KeyUp, keyCode = key, button = key - KeyCode.Mouse0 });
				}
			}
			return released;
		}
	}
}
