// Stand-in for the Unity engine's animation: Animator (Mecanim parameters, and the states of the
// controller that the host gives it), the legacy Animation with AnimationState, AnimationClip and
// AnimationEvent. Nothing is drawn: a playing clip's time runs on each frame and its events call
// their methods by name; an Animator with a controller plays its current state's clips, moves and
// turns the object by the state's root motion and takes the transitions whose conditions hold.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public struct AnimatorStateInfo
	{
		internal int hash;
		public int nameHash { get { return hash; } }
	}

	public enum AnimatorConditionMode { If = 1, Greater = 3, Less = 4 }

	// A transition out of a state: taken when its parameter meets its condition (always when it names
	// none) and, with hasExitTime, once the state's clips have played to their end. It takes no time.
	public class AnimatorTransition
	{
		public AnimatorState destinationState;
		public string parameter;
		public AnimatorConditionMode mode;
		public float threshold;
		public bool hasExitTime;
	}

	// A state of the controller's base layer. Its clips play together, as a blend tree's do, each
	// firing its events; its root motion a second (velocity in the object's axes, angularSpeed in
	// degrees about y) is scaled by the values of its blend parameters, the first for the velocity,
	// the second for the turn.
	public class AnimatorState
	{
		public string name;
		public AnimationClip[] clips = new AnimationClip[0];
		public Vector3 velocity;
		public float angularSpeed;
		public string blendParameter, blendParameterY;
		public AnimatorTransition[] transitions = new AnimatorTransition[0];
	}

	/// <summary>The controller that the editor builds for an Animator: the states of its base layer, the first the default.</summary>
	public class RuntimeAnimatorController : Object
	{
		public AnimatorState[] states = new AnimatorState[0];
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly HashSet<int> triggers = new HashSet<int>();
		AnimatorState state;
		readonly List<AnimationState> running = new List<AnimationState>();

		public float speed { get; set; } = 1;

		/// <summary>What the Animator plays; with none, it keeps its parameters only.</summary>
		[field: SerializeField] public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		// FNV-1a: the same number for the same name in every run.
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}

		public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }

		// A set trigger reads as true once, then is cleared.
		public bool GetBool(string name)
		{
			int id = StringToHash(name);
			return triggers.Remove(id) || bools.TryGetValue(id, out bool value) && value;
		}

		// Stays set until read (GetBool, or a transition that it lets through).
		public void SetTrigger(string name) { triggers.Add(StringToHash(name)); }

		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { floats[id] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { return floats.TryGetValue(id, out float value) ? value : 0; }

		// Inverse kinematics isn't played: the look-at is taken and dropped.
		public void SetLookAtPosition(Vector3 lookAtPosition) { }
		public void SetLookAtWeight(float weight) { }

		/// <summary>The current state, named as scripts hash it ("Base Layer.Idle").</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { hash = state != null ? StringToHash("Base Layer." + state.name) : 0 };
		}

		public bool IsInTransition(int layerIndex) { return false; }

		void Enter(AnimatorState next)
		{
			state = next;
			running.Clear();
			foreach (AnimationClip clip in next.clips)
				running.Add(new AnimationState(clip, clip.name) { wrapMode = clip.isLooping ? WrapMode.Loop : WrapMode.Once, playing = true });
		}

		// One frame of the controller: the current state's clips run on by dt times speed and fire
		// their events, its root motion moves the object, then the first transition that holds makes
		// its destination current.
		internal void Step(float dt)
		{
			if (state == null) Enter(runtimeAnimatorController.states[0]);
			dt *= speed;
			foreach (AnimationState clip in running) clip.Advance(dt, gameObject);
			transform.rotation *= Quaternion.Euler(0, state.angularSpeed * Blend(state.blendParameterY) * dt, 0);
			transform.position += transform.rotation * state.velocity * (Blend(state.blendParameter) * dt);
			AnimatorTransition taken = state.transitions.FirstOrDefault(t => (!t.hasExitTime || !running.Any(c => c.playing)) && Holds(t));
			if (taken != null) Enter(taken.destinationState);
		}

		float Blend(string parameter) { return parameter == null ? 1 : GetFloat(parameter); }

		bool Holds(AnimatorTransition t)
		{
			if (t.parameter == null) return true;
			if (t.mode == AnimatorConditionMode.If) return GetBool(t.parameter);
			return t.mode == AnimatorConditionMode.Greater ? GetFloat(t.parameter) > t.threshold : GetFloat(t.parameter) < t.threshold;
		}
	}

	[Serializable]
	public sealed class AnimationEvent
	{
		public string functionName = "";
		public string stringParameter = "";
		public float time;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		/// <summary>Seconds the clip lasts, set by the host; a blank placeholder lasts 0.</summary>
		public float length { get; set; }

		public float frameRate { get; set; } = 60;

		/// <summary>Whether an Animator plays the clip over and over (Loop Time, as it was imported).</summary>
		public bool isLooping { get; set; }

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	// One clip of an Animation: its settings, and while it plays, its time.
	[Serializable]
	public sealed class AnimationState
	{
		[SerializeField] string m_Name;
		[SerializeField] AnimationClip m_Clip;
		readonly List<Transform> mixingTransforms = new List<Transform>();
		internal bool playing, waiting;
		internal float time;

		AnimationState() { }

		internal AnimationState(AnimationClip clip, string name) { m_Clip = clip; m_Name = name; }

		public string name { get { return m_Name; } }
		public AnimationClip clip { get { return m_Clip; } }
		public float length { get { return m_Clip != null ? m_Clip.length : 0; } }
		[field: SerializeField] public int layer { get; set; }
		[field: SerializeField] public WrapMode wrapMode { get; set; }

		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
		public void RemoveMixingTransform(Transform mix) { mixingTransforms.Remove(mix); }

		internal AnimationState Copy() { return new AnimationState(m_Clip, m_Name) { layer = layer, wrapMode = wrapMode }; }

		internal void Stop()
		{
			playing = waiting = false;
			time = 0;
		}

		// Runs the time on by dt and fires the events passed. A looping clip wraps (its events
		// fire again each loop); ClampForever holds at the end; the others stop there.
		internal void Advance(float dt, GameObject target)
		{
			float len = length, from = time, to = time + dt;
			if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong)
			{
				if (len <= 0) return;
				for (; to >= len && playing; from = 0, to -= len) Fire(target, from, len, true);
				Fire(target, from, to, false);
			}
			else if (from < len || from == 0) Fire(target, from, Math.Min(to, len), to >= len);
			if (!playing) return;
			if (to >= len && wrapMode != WrapMode.ClampForever && wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong) Stop();
			else time = to;
		}

		// Events from 'from' up to 'to' (and at 'to' when it is the end), in time order.
		void Fire(GameObject target, float from, float to, bool includeEnd)
		{
			if (m_Clip == null) return;
			foreach (AnimationEvent e in m_Clip.events.OrderBy(e => e.time).ToList())
				if (playing && e.time >= from && (e.time < to || includeEnd && e.time <= to))
					target.SendMessage(e.functionName, string.IsNullOrEmpty(e.stringParameter) ? null : e.stringParameter, SendMessageOptions.DontRequireReceiver);
		}
	}

	// The legacy animation component. Nothing is drawn, so fades and blends take effect at once.
	public class Animation : Behaviour
	{
		[SerializeField] List<AnimationState> m_States = new List<AnimationState>();
		readonly List<AnimationState> queued = new List<AnimationState>();
		bool started;

		/// <summary>The default clip, played on the component's first frame when playAutomatically is set.</summary>
		[field: SerializeField] public AnimationClip clip { get; set; }
		[field: SerializeField] public bool playAutomatically { get; set; } = true;

		/// <summary>Adds a clip under a name, as the component's list of animations in the editor holds it.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState(clip, newName));
		}

		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }

		List<AnimationState> All() { return m_States.Concat(queued).ToList(); }

		// Stops the others of the layer, as PlayMode.StopSameLayer does.
		void StopLayer(AnimationState keep)
		{
			foreach (AnimationState s in All())
				if (s != keep && s.layer == keep.layer && s.playing) Stop(s);
		}

		void Stop(AnimationState s)
		{
			s.Stop();
			queued.Remove(s);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			StopLayer(s);
			s.playing = true;
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		// A copy of the state that plays now, or once the others of its layer have stopped.
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			AnimationState s = this[animation];
			if (s == null) return null;
			AnimationState copy = s.Copy();
			queued.Add(copy);
			if (queue == QueueMode.PlayNow)
			{
				StopLayer(copy);
				copy.playing = true;
			}
			else copy.waiting = true;
			return copy;
		}

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = this[animation];
			if (s == null) return;
			if (targetWeight > 0) s.playing = true;
			else Stop(s);
		}

		public void Stop(string name)
		{
			foreach (AnimationState s in All())
				if (s.name == name) Stop(s);
		}

		public bool IsPlaying(string name) { return All().Any(s => s.name == name && s.playing); }

		internal void Step(float dt)
		{
			if (!started && playAutomatically && clip != null)
			{
				if (this[clip.name] == null) AddClip(clip, clip.name);
				Play(clip.name);
			}
			started = true;
			foreach (AnimationState w in queued.ToList())
				if (w.waiting && !All().Any(s => s.playing && s.layer == w.layer))
				{
					w.waiting = false;
					w.playing = true;
				}
			foreach (AnimationState s in All())
				if (s.playing) s.Advance(dt, gameObject);
			queued.RemoveAll(s => !s.playing && !s.waiting);
		}
	}

	public static partial class Engine
	{
		// Runs the legacy animations and the Animators' controllers of the active scene on by the
		// frame's (scaled) time.
		static partial void AnimationStep()
		{
			foreach (GameObject go in SceneObjects())
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
					if (!b.destroyed && b.isActiveAndEnabled)
						if (b is Animation a) a.Step(Time.deltaTime);
						else if (b is Animator m && m.runtimeAnimatorController != null) m.Step(Time.deltaTime);
		}
	}
}
