// Stand-in for UnityEngine.Input and KeyCode: key presses come from Host.PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keys (values as in the engine).
	/// </summary>
	public enum KeyCode
	{
		Escape = 27
	}

	/// <summary>
	/// Keyboard input of the current frame.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>
		/// True during the frame in which the key was pressed.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}
	}
}
