// Stand-in for the Unity engine: assets (textures, materials, audio clips) as placeholders.
using System.Collections.Generic;

namespace UnityEngine;

public class Texture : Object {
	public int width;
	public int height;
}

public class Texture2D : Texture {
	public Texture2D(int width, int height) {
		this.width = width;
		this.height = height;
	}
}

public static class Resources {
	// A blank 100 x 100 placeholder named after the path.
	public static Object Load(string path) {
		// Unity returns null when no asset has the path, but this stub never does and always makes
		// a blank texture.
		Texture2D t = new Texture2D(100, 100);
		t.name = path;
		return t;
	}
}

// Textures, offsets, scales and colours are kept by property name.
public class Material : Object {
	Dictionary<string, Texture> textures = new Dictionary<string, Texture> { { "_MainTex", new Texture2D(100, 100) } };
	Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
	Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
	Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", new Color(1, 1, 1, 1) } };

	public Color color {
		get { return colors["_Color"]; }
		set { colors["_Color"] = value; }
	}

	public Texture mainTexture {
		get { return textures["_MainTex"]; }
		set { textures["_MainTex"] = value; }
	}

	public Texture GetTexture(string propertyName) {
		textures.TryGetValue(propertyName, out Texture t);
		return t;
	}

	public Vector2 GetTextureOffset(string propertyName) {
		offsets.TryGetValue(propertyName, out Vector2 v);
		return v;
	}

	public void SetTextureOffset(string propertyName, Vector2 offset) {
		offsets[propertyName] = offset;
	}

	public void SetTextureScale(string propertyName, Vector2 scale) {
		scales[propertyName] = scale;
	}

	public void SetColor(string propertyName, Color color) {
		colors[propertyName] = color;
	}
}

public class AudioClip : Object {
}
