// Stand-in for the Unity engine: components (no rendering, physics simulation or sound).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Component : Object {
	public GameObject gameObject { get; internal set; }

	public Transform transform {
		get { return gameObject.transform; }
	}

	// A component's name and tag are its GameObject's.
	public override string name {
		get { return gameObject.name; }
		set { gameObject.name = value; }
	}

	public string tag {
		get { return gameObject.tag; }
	}

	public Rigidbody rigidbody {
		get { return gameObject.rigidbody; }
	}

	public Collider collider {
		get { return gameObject.collider; }
	}

	public Animation animation {
		get { return gameObject.animation; }
	}

	public ParticleEmitter particleEmitter {
		get { return gameObject.particleEmitter; }
	}

	public T GetComponent<T>() where T : Component {
		return gameObject.GetComponent<T>();
	}

	public Component GetComponent(string type) {
		return gameObject.GetComponent(type);
	}

	// Instantiate: the copy takes the original's public fields (arrays copied).
	internal virtual void CopyFrom(Component original) {
		// Unity's Instantiate also copies private serialized fields and repoints references inside
		// the copied hierarchy. This copies public fields only, so such references still lead to
		// the original.
		foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			object v = f.GetValue(original);
			if (v is Array a)
				v = a.Clone();
			f.SetValue(this, v);
		}
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class Coroutine {
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	// Runs the first step at once; the rest once a frame after Update.
	public Coroutine StartCoroutine(IEnumerator routine) {
		// Yielded values are ignored: every later step waits one frame, so WaitForSeconds resumes
		// on the next frame rather than after its delay as in Unity.
		if (routine.MoveNext())
			Engine.routines.Add(new Engine.Routine { owner = this, steps = routine, frame = Engine.frameCount });
		return new Coroutine();
	}
}

// position is the parent's position + localPosition; parents' rotation and scale are ignored.
public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
	internal Transform parentTransform;
	internal List<Transform> children = new List<Transform>();

	internal Transform() {
	}

	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
		set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
	}

	public Vector3 lossyScale {
		get {
			Vector3 s = localScale;
			for (Transform t = parentTransform; t != null; t = t.parentTransform) {
				s.x *= t.localScale.x;
				s.y *= t.localScale.y;
				s.z *= t.localScale.z;
			}
			return s;
		}
	}

	public Vector3 forward {
		get { return localRotation * Vector3.forward; }
	}

	// Keeps the world position.
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 p = position;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
			position = p;
		}
	}

	public int childCount {
		get { return children.Count; }
	}

	public int GetChildCount() {
		return children.Count;
	}

	public Transform GetChild(int index) {
		return children[index];
	}

	public Transform FindChild(string name) {
		foreach (Transform t in children)
			if (t.name == name)
				return t;
		return null;
	}
}

public enum ForceMode {
	Force
}

// Forces and torques only add up into totals; nothing moves.
public class Rigidbody : Component {
	public Vector3 force;
	public Vector3 torque;
	public bool isKinematic;

	public void AddForce(Vector3 f) {
		force += f;
	}

	public void AddForce(float x, float y, float z, ForceMode mode) {
		force += new Vector3(x, y, z);
	}

	public void AddTorque(Vector3 t) {
		torque += t;
	}

	public void AddTorque(float x, float y, float z, ForceMode mode) {
		torque += new Vector3(x, y, z);
	}

	public void AddRelativeTorque(Vector3 t) {
		torque += t;
	}
}

public class Collider : Component {
}

public class Collision {
	public GameObject gameObject { get; }

	internal Collision(GameObject other) {
		gameObject = other;
	}
}

public static class Physics {
	internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

	public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) {
		// The pair is only recorded, in the order given. Engine.Collide never reads it, so ignored
		// pairs still get OnCollisionEnter, unlike in Unity.
		if (ignore)
			ignored.Add((collider1, collider2));
		else
			ignored.Remove((collider1, collider2));
	}
}

public class Camera : Behaviour {
	public float orthographicSize = 5;

	// The first active camera in the scene.
	public static Camera mainCamera {
		get {
			foreach (GameObject go in Engine.objects) {
				Camera c = go.GetComponent<Camera>();
				if (go.active && c != null)
					return c;
			}
			return null;
		}
	}

	public Vector3 ScreenToViewportPoint(Vector3 p) {
		return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
	}

	// Orthographic, looking along z.
	public Vector3 ScreenToWorldPoint(Vector3 p) {
		float k = 2 * orthographicSize / Screen.height;
		Vector3 c = transform.position;
		// p.z is ignored and the result takes the camera's z, whereas Unity reads p.z as the
		// distance in front of the camera.
		return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z);
	}
}

public class MeshRenderer : Component {
	Material made;

	public Material material {
		get {
			if (made == null)
				made = new Material();
			return made;
		}
	}
}

public class ParticleEmitter : Component {
	public bool emit = true;
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop;

	public bool isPlaying { get; private set; }

	public void Play() {
		isPlaying = true;
	}

	public void Stop() {
		isPlaying = false;
	}

	public void PlayOneShot(AudioClip clip) {
	}
}

public class GUIText : Behaviour {
	public string text;
}
