// Stand-in for UnityEngine's Animator and legacy Animation: plays states by name or hash from a table the host
// hands it (the asset data: each state's length, looping and animation events), reports the playing state and
// fires its events at their times through SendMessage. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public object parameter;
		public AnimationEvent(float time, string functionName, object parameter = null)
		{
			this.time = time;
			this.functionName = functionName;
			this.parameter = parameter;
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public bool loop;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		// a float parameter the clip drives: peak * sin(pi * normalized time)
		public string curveName;
		public float curvePeak;
		// child bones the clip moves from one local position to another until a normalized time
		public List<BoneMove> bones = new List<BoneMove>();
		public AnimationClip(string name, float length, bool loop, params AnimationEvent[] events)
		{
			this.name = name;
			this.length = length;
			this.loop = loop;
			this.events.AddRange(events);
		}
	}

	public class BoneMove
	{
		public string name;
		public Vector3 from, to;
		public float until = 1f;
		public BoneMove(string name, Vector3 from, Vector3 to, float until) { this.name = name; this.from = from; this.to = to; this.until = until; }
	}

	// The animator controller: its states by name (a state on layer 0 answers to "Name" and "Base.Name").
	public class RuntimeAnimatorController : Object
	{
		public readonly Dictionary<int, AnimationClip> states = new Dictionary<int, AnimationClip>();
		public RuntimeAnimatorController(params AnimationClip[] clips)
		{
			foreach (AnimationClip c in clips)
			{
				states[Animator.StringToHash(c.name)] = c;
				states[Animator.StringToHash("Base." + c.name)] = c;
			}
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
		public float length;
		public bool loop;
	}

	public struct AnimationInfo
	{
		public AnimationClip clip;
		public float weight;
	}

	public class Animator : Behaviour
	{
		class LayerState { public int hash; public AnimationClip clip; public float time; }

		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (byte b in Encoding.UTF8.GetBytes(name)) h = (h ^ b) * 16777619;
			return (int)h;
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			AnimationClip clip;
			if (runtimeAnimatorController == null || !runtimeAnimatorController.states.TryGetValue(stateNameHash, out clip))
			{
				Debug.LogWarning("Animator.Play: state " + stateNameHash + " not found on " + name);
				return;
			}
			int l = layer < 0 ? 0 : layer;
			LayerState s;
			bool same = layers.TryGetValue(l, out s) && s.hash == stateNameHash;
			if (same && float.IsNegativeInfinity(normalizedTime)) return;
			if (s != null && s.clip != clip)
				foreach (BoneMove move in s.clip.bones)
				{
					Transform bone = FindBone(transform, move.name);
					if (bone != null) bone.localPosition = move.from;
				}
			float start = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * clip.length;
			layers[l] = new LayerState { hash = stateNameHash, clip = clip, time = start };
		}

		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) { CrossFade(StringToHash(stateName), transitionDuration, layer, normalizedTime); }
		public void CrossFade(int stateNameHash, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			// Switches at once and ignores transitionDuration, whereas Unity blends the two states
			// over that time.
			Play(stateNameHash, layer, normalizedTime);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			LayerState s;
			if (!layers.TryGetValue(layerIndex, out s)) return new AnimatorStateInfo();
			return new AnimatorStateInfo { normalizedTime = s.time / s.clip.length, length = s.clip.length, loop = s.clip.loop };
		}

		public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
		{
			LayerState s;
			if (!layers.TryGetValue(layerIndex, out s)) return new AnimationInfo[0];
			// Always one clip at full weight, as states never blend in this stub.
			return new AnimationInfo[] { new AnimationInfo { clip = s.clip, weight = 1f } };
		}

		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetFloat(string name, float value) { floats[name] = value; }

		// Moves each layer's state on and fires the events whose time it passes.
		internal void Advance(float dt)
		{
			foreach (KeyValuePair<int, LayerState> pair in new List<KeyValuePair<int, LayerState>>(layers))
			{
				LayerState s = pair.Value;
				float from = s.time;
				s.time += dt * speed;
				float t = Mathf.Clamp01(s.time / s.clip.length);
				if (s.clip.curveName != null) floats[s.clip.curveName] = s.clip.curvePeak * Mathf.Sin(Mathf.PI * t);
				foreach (BoneMove move in s.clip.bones)
				{
					Transform bone = FindBone(transform, move.name);
					if (bone != null) bone.localPosition = Vector3.Lerp(move.from, move.to, Mathf.Clamp01(t / move.until));
				}
				foreach (AnimationEvent e in s.clip.events)
				{
					if (layers[pair.Key] != s || !gameObject.activeInHierarchy) break;
					float length = s.clip.length;
					// the event's times (once per loop for looping states) that lie in (from, to]
					float first = s.clip.loop && from > e.time ? e.time + Mathf.Floor((from - e.time) / length) * length : e.time;
					for (float at = first; at <= s.time + 1e-6f; at += length)
					{
						if (at > from + 1e-6f || (from == 0f && at == 0f && s.time > 0f))
							gameObject.SendMessage(e.functionName, e.parameter, SendMessageOptions.DontRequireReceiver);
						if (!s.clip.loop) break;
					}
				}
			}
		}

		static Transform FindBone(Transform t, string boneName)
		{
			if (t.name == boneName) return t;
			foreach (Transform c in t.children)
			{
				Transform found = FindBone(c, boneName);
				if (found != null) return found;
			}
			return null;
		}

		internal override Component CloneComponent()
		{
			Animator a = (Animator)base.CloneComponent();
			a.layers = new Dictionary<int, LayerState>();
			a.floats = new Dictionary<string, float>();
			return a;
		}
	}

	// Legacy Animation: Play just records what plays.
	public class Animation : Behaviour
	{
		public string playing;
		/// <summary>
		/// Stays true until Stop, since nothing here ends a clip; Unity's isPlaying turns false
		/// when a non-looping clip finishes.
		/// </summary>
		public bool isPlaying { get { return playing != null; } }
		/// <summary>
		/// Records this object's name rather than playing the default clip as Unity does.
		/// </summary>
		public bool Play() { playing = name; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
	}
}
