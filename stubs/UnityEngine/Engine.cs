// Stand-in for the Unity engine: the engine loop, driven by the host (example/, tests/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
	public static List<string> drawn = new List<string>();
	public static string dataFolder = "userdata";
	public static bool quit;
	public static List<GameObject> objects = new List<GameObject>();

	internal class Routine {
		public MonoBehaviour owner;
		public IEnumerator steps;
		public int frame;
	}

	internal static List<Routine> routines = new List<Routine>();
	internal static List<GameObject> destroying = new List<GameObject>();
	internal static string pendingLoad;
	internal static int frameCount;
	static Dictionary<string, Action> builders = new Dictionary<string, Action>();
	static bool building;
	static List<MonoBehaviour> awaking = new List<MonoBehaviour>();
	static double fixedTime;
	static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

	public static void Register(string scene, Action builder) {
		builders[scene] = builder;
	}

	// One frame of 1/30 s.
	public static void Frame() {
		frameCount++;
		float dt = Time.timeScale / 30f;
		Time.realtimeSinceStartup += 1 / 30f;
		Time.deltaTime = dt;
		foreach (MonoBehaviour b in Behaviours()) {
			if (!b.started && Live(b)) {
				b.started = true;
				Call(b, "Start");
			}
		}
		fixedTime += dt;
		while (fixedTime >= Time.fixedDeltaTime - 1e-6) {
			fixedTime -= Time.fixedDeltaTime;
			Time.deltaTime = Time.fixedDeltaTime;
			SendAll("FixedUpdate");
		}
		Time.deltaTime = dt;
		SendAll("Update");
		foreach (Routine r in routines.ToArray())
			if (r.frame < frameCount && !r.steps.MoveNext())
				routines.Remove(r);
		foreach (GameObject go in objects.ToArray())
			foreach (Component c in go.components.ToArray())
				if (c is Animation a)
					a.Step(dt);
		drawn.Clear();
		// OnGUI runs once a frame here, while Unity calls it at least twice a frame, for layout
		// and repaint, and again for input events.
		SendAll("OnGUI");
		Sweep();
		if (pendingLoad != null) {
			string scene = pendingLoad;
			pendingLoad = null;
			Load(scene);
			// What the new scene destroys as it awakes goes before its first frame.
			Sweep();
		}
		Input.down = false;
		Input.up = false;
		Input.keys.Clear();
	}

	public static void Press(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
		Input.down = true;
		Input.held = true;
	}

	public static void Move(float x, float y) {
		Input.mousePosition = new Vector3(x, y, 0);
	}

	public static void Release() {
		Input.up = true;
		Input.held = false;
	}

	public static void Key(KeyCode code) {
		Input.keys.Add(code);
	}

	public static void Trigger(GameObject trigger, GameObject other) {
		// Only the trigger's scripts receive the message, whereas Unity also sends OnTriggerEnter
		// to the other object.
		if (trigger.active)
			Send(trigger, "OnTriggerEnter", other.collider);
	}

	public static void Collide(GameObject target, GameObject other) {
		// Only the target's scripts receive the message, whereas Unity also sends OnCollisionEnter
		// to the other object, with a Collision naming the target.
		if (target.active)
			Send(target, "OnCollisionEnter", new Collision(other));
	}

	// Out of the scene, for Instantiate only: never awake, never found.
	public static GameObject Prefab(GameObject go) {
		go.prefab = true;
		objects.Remove(go);
		foreach (Transform t in go.transform.children)
			Prefab(t.gameObject);
		return go;
	}

	public static void Reset() {
		foreach (GameObject go in objects) {
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
		}
		objects.Clear();
		routines.Clear();
		destroying.Clear();
		awaking.Clear();
		pendingLoad = null;
		building = false;
		fixedTime = 0;
		Input.down = false;
		Input.held = false;
		Input.up = false;
		Input.keys.Clear();
		Input.mousePosition = Vector3.zero;
		Time.timeScale = 1;
		drawn.Clear();
		quit = false;
		PlayerPrefs.values = null;
		Application.loadedLevelName = "";
		Physics.ignored.Clear();
	}

	// Awake now, or when the running scene builder returns.
	internal static void Awake(Component c) {
		if (c is MonoBehaviour b) {
			if (building)
				awaking.Add(b);
			else
				Call(b, "Awake");
		}
	}

	internal static void Send(GameObject go, string method, params object[] args) {
		foreach (Component c in go.components.ToArray())
			if (c is MonoBehaviour b)
				Call(b, method, args);
	}

	static List<MonoBehaviour> Behaviours() {
		List<MonoBehaviour> list = new List<MonoBehaviour>();
		foreach (GameObject go in objects)
			foreach (Component c in go.components)
				if (c is MonoBehaviour b)
					list.Add(b);
		return list;
	}

	static bool Live(MonoBehaviour b) {
		return b.gameObject.active && b.enabled;
	}

	static void SendAll(string method) {
		foreach (MonoBehaviour b in Behaviours())
			if (b.started && Live(b))
				Call(b, method);
	}

	// Messages are found by name, private or public, on the class or a base class.
	static void Call(MonoBehaviour b, string method, params object[] args) {
		Type type = b.GetType();
		if (!methods.TryGetValue((type, method, args.Length), out MethodInfo m)) {
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == method && mi.GetParameters().Length <= args.Length) {
						m = mi;
						break;
					}
			methods[(type, method, args.Length)] = m;
		}
		if (m != null)
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
	}

	static void Sweep() {
		for (int i = 0; i < destroying.Count; i++)
			Kill(destroying[i]);
		destroying.Clear();
	}

	// Destroys the object and its children: OnDestroy first, then they read as null.
	static void Kill(GameObject go) {
		if (go.destroyed)
			return;
		List<GameObject> tree = new List<GameObject>();
		Collect(go, tree);
		foreach (GameObject g in tree)
			Send(g, "OnDestroy");
		foreach (GameObject g in tree) {
			g.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
			objects.Remove(g);
			routines.RemoveAll(r => (object)r.owner.gameObject == g);
		}
		if (go.transform.parentTransform != null)
			go.transform.parentTransform.children.Remove(go.transform);
	}

	static void Collect(GameObject go, List<GameObject> tree) {
		tree.Add(go);
		foreach (Transform t in go.transform.children)
			Collect(t.gameObject, tree);
	}

	// Scene objects not kept by DontDestroyOnLoad go, then the scene's builder runs and its objects awake.
	static void Load(string scene) {
		foreach (GameObject go in objects.ToArray())
			if (go.transform.parentTransform == null && !go.kept)
				Kill(go);
		Application.loadedLevelName = scene;
		building = true;
		builders[scene]();
		building = false;
		MonoBehaviour[] list = awaking.ToArray();
		awaking.Clear();
		// Inactive objects awake here too, whereas Unity holds Awake until an object is first
		// active.
		foreach (MonoBehaviour b in list)
			if (!b.gameObject.prefab)
				Call(b, "Awake");
	}
}

public static class Time {
	// The fixed step inside FixedUpdate.
	public static float deltaTime { get; internal set; }
	public static float fixedDeltaTime = 0.02f;
	public static float timeScale = 1;
	// Unscaled: 1/30 s a frame, paused or not.
	public static float realtimeSinceStartup { get; internal set; }
}

public static class Screen {
	public static int width = 480;
	public static int height = 800;
}

public static class Application {
	public static int targetFrameRate;

	public static string loadedLevelName { get; internal set; } = "";

	// <dataFolder>/Game.app/Data, with <dataFolder>/Documents made as the phone has it.
	public static string dataPath {
		get {
			Directory.CreateDirectory(Path.Combine(Engine.dataFolder, "Documents"));
			return Path.GetFullPath(Path.Combine(Engine.dataFolder, "Game.app", "Data"));
		}
	}

	// At the end of the frame.
	public static void LoadLevel(string name) {
		Engine.pendingLoad = name;
	}

	public static void Quit() {
		Engine.quit = true;
	}
}

public static class Debug {
	public static void Log(object message) {
		Console.WriteLine(message);
	}
}
