// Stand-in for the Unity engine: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum SendMessageOptions {
	RequireReceiver,
	DontRequireReceiver
}

public class GameObject : Object {
	public string tag = "Untagged";
	// The object's own flag (Unity 3: children keep theirs).
	public bool active = true;
	internal bool kept;
	internal bool prefab;
	internal List<Component> components = new List<Component>();

	public Transform transform { get; }

	public GameObject(string name) {
		this.name = name;
		transform = new Transform();
		transform.gameObject = this;
		components.Add(transform);
		Engine.objects.Add(this);
	}

	public static GameObject Find(string name) {
		foreach (GameObject go in Engine.objects)
			if (go.active && go.name == name)
				return go;
		return null;
	}

	public T AddComponent<T>() where T : Component {
		T c = (T)Activator.CreateInstance(typeof(T), true);
		c.gameObject = this;
		components.Add(c);
		Engine.Awake(c);
		return c;
	}

	public T GetComponent<T>() where T : Component {
		foreach (Component c in components)
			if (c is T t)
				return t;
		return null;
	}

	public Component GetComponent(string type) {
		foreach (Component c in components)
			if (c.GetType().Name == type)
				return c;
		return null;
	}

	public Rigidbody rigidbody {
		get { return GetComponent<Rigidbody>(); }
	}

	public Collider collider {
		get { return GetComponent<Collider>(); }
	}

	public Animation animation {
		get { return GetComponent<Animation>(); }
	}

	public ParticleEmitter particleEmitter {
		get { return GetComponent<ParticleEmitter>(); }
	}

	public void SetActiveRecursively(bool state) {
		active = state;
		foreach (Transform t in transform.children)
			t.gameObject.SetActiveRecursively(state);
	}

	public void SendMessage(string methodName, object value) {
		Engine.Send(this, methodName, value);
	}

	/// <summary>
	/// The options are ignored here, so RequireReceiver never reports a missing receiver, unlike
	/// Unity, which logs an error when nothing handles the message.
	/// </summary>
	public void SendMessage(string methodName, SendMessageOptions options) {
		Engine.Send(this, methodName);
	}

	public void SendMessage(string methodName, object value, SendMessageOptions options) {
		Engine.Send(this, methodName, value);
	}
}
