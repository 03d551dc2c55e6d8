// Stand-in for the Unity engine: Input, fed by the host through Engine.Press/Move/Release/Key.
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode {
	Escape,
	F2
}

// The button name is not looked at: "Fire1" is the only button.
public static class Input {
	internal static bool down;
	internal static bool held;
	internal static bool up;
	internal static List<KeyCode> keys = new List<KeyCode>();

	// Pixels, origin bottom-left.
	public static Vector3 mousePosition { get; internal set; }

	public static bool GetButtonDown(string buttonName) {
		return down;
	}

	public static bool GetButton(string buttonName) {
		return held;
	}

	public static bool GetButtonUp(string buttonName) {
		return up;
	}

	public static bool GetKeyDown(KeyCode key) {
		return keys.Contains(key);
	}
}
