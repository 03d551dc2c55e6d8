// Stand-in for the Unity engine: PlayerPrefs in a file under Engine.dataFolder, written at each change.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine;

// One line a key: type (i or s), key and value, tab-separated, with \ tab and newline escaped.
public static class PlayerPrefs {
	internal static Dictionary<string, object> values;

	static string FilePath {
		get { return Path.Combine(Engine.dataFolder, "PlayerPrefs.txt"); }
	}

	static Dictionary<string, object> Values {
		get {
			if (values == null) {
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath)) {
					foreach (string line in File.ReadAllLines(FilePath)) {
						string[] p = line.Split('\t');
						string value = Unescape(p[2]);
						values[Unescape(p[1])] = p[0] == "i" ? int.Parse(value) : value;
					}
				}
			}
			return values;
		}
	}

	public static bool HasKey(string key) {
		return Values.ContainsKey(key);
	}

	public static int GetInt(string key, int defaultValue = 0) {
		return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
	}

	public static string GetString(string key, string defaultValue = "") {
		return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}

	public static void SetInt(string key, int value) {
		Values[key] = value;
		// Each set rewrites the whole file at once, unlike Unity, which keeps changes in memory
		// until Save is called or the application quits.
		Save();
	}

	public static void SetString(string key, string value) {
		Values[key] = value;
		Save();
	}

	public static void DeleteKey(string key) {
		Values.Remove(key);
		Save();
	}

	public static void Save() {
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, object> e in Values)
			sb.Append(e.Value is int ? "i" : "s").Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(e.Value.ToString())).Append('\n');
		Directory.CreateDirectory(Engine.dataFolder);
		File.WriteAllText(FilePath, sb.ToString());
	}

	static string Escape(string s) {
		return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	static string Unescape(string s) {
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < s.Length; i++) {
			char c = s[i];
			if (c == '\\') {
				c = s[++i];
				c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
			}
			sb.Append(c);
		}
		return sb.ToString();
	}
}
