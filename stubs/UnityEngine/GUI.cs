// Stand-in for the Unity engine: immediate-mode GUI; what is drawn is listed in Engine.drawn.
namespace UnityEngine;

public class GUIStyle {
}

public class GUISkin : Object {
	public GUIStyle GetStyle(string styleName) {
		return new GUIStyle();
	}
}

public static class GUI {
	public static Color color = new Color(1, 1, 1, 1);

	public static void DrawTexture(Rect position, Texture image) {
		Engine.drawn.Add(image.name);
	}

	public static void Label(Rect position, string text, GUIStyle style) {
		Engine.drawn.Add(text);
	}

	// True when Fire1 went down this frame inside the rect (GUI coordinates, y from the top).
	public static bool Button(Rect position, string text) {
		Engine.drawn.Add(text);
		float x = Input.mousePosition.x;
		float y = Screen.height - Input.mousePosition.y;
		return Input.GetButtonDown("Fire1") && x >= position.x && x < position.xMax && y >= position.y && y < position.yMax;
	}

	// Groups do not offset or clip anything here.
	public static void BeginGroup(Rect position) {
	}

	public static void EndGroup() {
	}
}

// The GUI matrix is not kept: these have no effect.
public static class GUIUtility {
	public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) {
	}

	public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
	}
}
