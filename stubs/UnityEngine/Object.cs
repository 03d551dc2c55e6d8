// Stand-in for the Unity engine: UnityEngine.Object (names, destroyed-reads-as-null, Instantiate, Destroy).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Object {
	string objectName = "";
	internal bool destroyed;

	public virtual string name {
		get { return objectName; }
		set { objectName = value; }
	}

	static bool Dead(Object o) {
		return (object)o == null || o.destroyed;
	}

	// A destroyed object compares equal to null.
	public static bool operator ==(Object a, Object b) {
		if (Dead(a) || Dead(b))
			return Dead(a) && Dead(b);
		return (object)a == (object)b;
	}

	public static bool operator !=(Object a, Object b) {
		return !(a == b);
	}

	public static implicit operator bool(Object o) {
		return !Dead(o);
	}

	public static Object Instantiate(Object original) {
		Transform t = ((GameObject)original).transform;
		return Instantiate(original, t.localPosition, t.localRotation);
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		List<MonoBehaviour> made = new List<MonoBehaviour>();
		GameObject go = Copy((GameObject)original, null, made);
		go.name = original.name + "(Clone)";
		go.transform.localPosition = position;
		go.transform.localRotation = rotation;
		foreach (MonoBehaviour b in made)
			Engine.Awake(b);
		return go;
	}

	// A new scene object with the same components (new instances, public fields copied) and children.
	static GameObject Copy(GameObject src, Transform parent, List<MonoBehaviour> made) {
		GameObject go = new GameObject(src.name);
		go.tag = src.tag;
		go.active = src.active;
		go.transform.localPosition = src.transform.localPosition;
		go.transform.localRotation = src.transform.localRotation;
		go.transform.localScale = src.transform.localScale;
		if (parent != null) {
			go.transform.parentTransform = parent;
			parent.children.Add(go.transform);
		}
		foreach (Component c in src.components) {
			if (c is Transform)
				continue;
			Component n = (Component)Activator.CreateInstance(c.GetType(), true);
			n.gameObject = go;
			go.components.Add(n);
			n.CopyFrom(c);
			if (n is MonoBehaviour b)
				made.Add(b);
		}
		foreach (Transform t in src.transform.children)
			Copy(t.gameObject, go.transform, made);
		return go;
	}

	// Takes effect at the end of the frame.
	public static void Destroy(Object obj) {
		// Only a GameObject is accepted: a component throws InvalidCastException in this stub,
		// where Unity would remove just that component.
		Engine.destroying.Add((GameObject)obj);
	}

	public static void DontDestroyOnLoad(Object target) {
		GameObject go = target as GameObject;
		if (go == null)
			go = ((Component)target).gameObject;
		go.kept = true;
	}

	public static Object[] FindSceneObjectsOfType(Type type) {
		List<Object> found = new List<Object>();
		foreach (GameObject go in Engine.objects) {
			if (type.IsInstanceOfType(go))
				found.Add(go);
			foreach (Component c in go.components)
				if (type.IsInstanceOfType(c))
					found.Add(c);
		}
		return found.ToArray();
	}
}
