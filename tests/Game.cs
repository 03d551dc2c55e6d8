using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the example does: its scene builders, its commands, the stand-in's host calls.
/// </summary>
static class Game {
	// A new player in a fresh data folder, on a 480 × 800 screen; then the scene named, if any.
	public static void Fresh(string scene = null) {
		Engine.dataFolder = Path.Combine(Path.GetTempPath(), "coinpush-tests", Guid.NewGuid().ToString("N"));
		Engine.Reset();
		Forget();
		GameManager.isshow = false;
		GameManager.value = 0;
		DeskHoleTrigger.lightcount = 0;
		Screen.width = 480;
		Screen.height = 800;
		Time.timeScale = 1;
		UnityEngine.Random.seed = 1;
		Scenes.Register();
		if (scene != null)
			Load(scene);
	}

	// Drops the loaded player and language, so the next use reads the data folder again.
	public static void Forget() {
		foreach (Type t in new[] { typeof(CPlayerInfo), typeof(ALanguage) })
			t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// Loads the scene and runs the frame in which its objects start.
	public static void Load(string scene) {
		Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Frame();
	}

	// Runs the example's commands, one a line; returns what they printed.
	public static string Do(params string[] lines) {
		StringWriter output = new StringWriter();
		foreach (string line in lines)
			Program.Run(line, output);
		return output.ToString();
	}

	public static string Look() {
		return Do("look");
	}

	public static CPlayerInfo Player {
		get { return CPlayerInfo.getInstance(); }
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	// A new copy of a prefab, as the game drops it.
	public static GameObject Drop(GameObject prefab) {
		return MainGame.mg.buildGameObject(prefab, Vector3.zero);
	}
}
