// Stand-in for UnityEngine.Input, driven by the host: it sets mousePosition and calls SetMouseButton; a press or release
// shows in GetMouseButtonDown/Up during the first frame after it. "Fire1" is mouse button 0.
namespace UnityEngine
{
	public static class Input
	{
		static readonly bool[] ms_pressed = new bool[3], ms_pressed_since = new bool[3], ms_released_since = new bool[3];
		static readonly bool[] ms_down = new bool[3], ms_up = new bool[3];

		public static Vector3 mousePosition { get; set; }

		// Host call: presses or releases a mouse button (0 left, 1 right, 2 middle).
		public static void SetMouseButton(int button, bool pressed)
		{
			if (ms_pressed[button] == pressed) return;
			ms_pressed[button] = pressed;
			if (pressed) ms_pressed_since[button] = true; else ms_released_since[button] = true;
		}

		public static bool GetMouseButton(int button) { return ms_pressed[button]; }
		public static bool GetMouseButtonDown(int button) { return ms_down[button]; }
		public static bool GetMouseButtonUp(int button) { return ms_up[button]; }
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && ms_pressed[0]; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && ms_down[0]; }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && ms_up[0]; }

		internal static void begin_frame()
		{
			for (int i = 0; i < 3; i++)
			{
				ms_down[i] = ms_pressed_since[i];
				ms_up[i] = ms_released_since[i];
				ms_pressed_since[i] = ms_released_since[i] = false;
			}
		}

		internal static void reset()
		{
			for (int i = 0; i < 3; i++) ms_pressed[i] = ms_pressed_since[i] = ms_released_since[i] = ms_down[i] = ms_up[i] = false;
			mousePosition = Vector3.zero;
		}
	}
}
