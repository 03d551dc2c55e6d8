// Stand-in for the Unity engine: Animation and its states (only time moves; nothing is posed).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum WrapMode {
	Default,
	Once,
	Loop
}

public class AnimationClip : Object {
	public float length;
}

public class TrackedReference {
	internal bool removed;

	static bool Gone(TrackedReference r) {
		return (object)r == null || r.removed;
	}

	// A removed state compares equal to null.
	public static bool operator ==(TrackedReference a, TrackedReference b) {
		if (Gone(a) || Gone(b))
			return Gone(a) && Gone(b);
		return (object)a == (object)b;
	}

	public static bool operator !=(TrackedReference a, TrackedReference b) {
		return !(a == b);
	}
}

public class AnimationState : TrackedReference {
	public string name;
	public float time;
	public float speed = 1;
	public WrapMode wrapMode;
	public bool enabled;
	internal AnimationClip clip;
	internal bool queued;

	public float length {
		get { return clip.length; }
	}

	public float normalizedTime {
		get { return time / length; }
		set { time = value * length; }
	}
}

// Own clip states first, then queued ones.
public class Animation : Behaviour, IEnumerable {
	List<AnimationState> states = new List<AnimationState>();
	WrapMode mode;

	public WrapMode wrapMode {
		get { return mode; }
		set {
			mode = value;
			foreach (AnimationState s in states)
				s.wrapMode = value;
		}
	}

	public void AddClip(AnimationClip clip, string newName) {
		states.Add(new AnimationState { name = newName, clip = clip, wrapMode = mode });
	}

	public AnimationState this[string name] {
		get { return states.Find(s => !s.queued && s.name == name); }
	}

	public void Play() {
		states[0].enabled = true;
	}

	// A new state of the clip, playing now.
	public AnimationState PlayQueued(string animation) {
		AnimationState own = this[animation];
		if (own == null)
			return null;
		AnimationState s = new AnimationState { name = animation, clip = own.clip, wrapMode = mode, enabled = true, queued = true };
		states.Add(s);
		return s;
	}

	public IEnumerator GetEnumerator() {
		return states.ToArray().GetEnumerator();
	}

	// A non-looping state ends past its length (below 0 backwards): a queued one is removed, an own one stops.
	internal void Step(float dt) {
		foreach (AnimationState s in states.ToArray()) {
			if (!s.enabled)
				continue;
			s.time += dt * s.speed;
			if (s.wrapMode == WrapMode.Loop || (s.time >= 0 && s.time <= s.length))
				continue;
			if (s.queued) {
				states.Remove(s);
				s.removed = true;
			} else {
				s.enabled = false;
				s.time = 0;
			}
		}
	}

	internal override void CopyFrom(Component original) {
		base.CopyFrom(original);
		Animation a = (Animation)original;
		foreach (AnimationState s in a.states)
			if (!s.queued)
				AddClip(s.clip, s.name);
		wrapMode = a.wrapMode;
	}
}
