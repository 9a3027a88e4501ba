// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// The clips are missing art: each state the code starts plays a blank clip of 0.5 s whose two events
	// call OnEvent (0.2 s) and OnSecondEvent (0.4 s) on the components of this object; at its end the
	// state machine behaviours get OnStateExit. The state entered on activation is an idle one without
	// events. Where a prefab's clip calls other functions, the start gives them (Engine.SetClipEvents).
	public class Animator : Behaviour
	{
		internal struct Clip
		{
			internal int state;
			internal string[] events;
		}

		const float clipLength = 0.5f;
		static readonly string[] wrapperEvents = { "OnEvent", "OnSecondEvent" };
		internal Clip[] clips = new Clip[0];
		string[] events = wrapperEvents;
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		readonly List<StateMachineBehaviour> stateBehaviours = new List<StateMachineBehaviour>();
		readonly List<string> layers = new List<string> { "Base Layer" };
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		int stateHash;
		float elapsed = -1;

		public float speed { get; set; } = 1;

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name)
					h = (h ^ c) * 16777619;
				return h;
			}
		}

		internal override void OnEngineEnable()
		{
			if (!Engine.animators.Contains(this))
				Engine.animators.Add(this);
			elapsed = -1;
		}

		internal override void OnEngineDisable()
		{
			Engine.animators.Remove(this);
			elapsed = -1;
		}

		void StartClip(int state)
		{
			Clip clip = clips.FirstOrDefault(c => c.state == state);
			events = clip.events ?? wrapperEvents;
			elapsed = 0;
			foreach (StateMachineBehaviour b in stateBehaviours.ToArray())
				b.OnStateEnter(this, StateInfo, 0);
		}

		void SetParameter(int id, object value)
		{
			object old;
			if (parameters.TryGetValue(id, out old) && Equals(old, value))
				return;
			parameters[id] = value;
			StartClip(id);
		}

		T GetParameter<T>(int id)
		{
			object v;
			return parameters.TryGetValue(id, out v) && v is T ? (T)v : default(T);
		}

		internal void Tick(float dt)
		{
			if (elapsed < 0 || !isActiveAndEnabled)
				return;
			float before = elapsed;
			elapsed += dt * speed;
			foreach (StateMachineBehaviour b in stateBehaviours.ToArray())
				b.OnStateUpdate(this, StateInfo, 0);
			for (int i = 0; i < events.Length; i++)
				if (before < 0.2f * (i + 1) && elapsed >= 0.2f * (i + 1))
					CallOnComponents(events[i]);
			if (elapsed >= clipLength && this)
			{
				AnimatorStateInfo info = StateInfo;
				elapsed = -1;
				foreach (StateMachineBehaviour b in stateBehaviours.ToArray())
					b.OnStateExit(this, info, 0);
			}
		}

		void CallOnComponents(string method)
		{
			foreach (Component c in gameObject.components.ToArray())
				if (!c.destroyed)
					Engine.SendMessage(c, method);
		}

		AnimatorStateInfo StateInfo
		{
			get { return new AnimatorStateInfo { nameHash = stateHash, normalizedTime = elapsed < 0 ? 1 : elapsed / clipLength }; }
		}

		/// <summary>
		/// The layer index is ignored: every layer reports one shared state, unlike Unity's
		/// per-layer states.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return StateInfo;
		}

		public void Play(string stateName)
		{
			stateHash = StringToHash(stateName);
			StartClip(stateHash);
		}

		public void SetTrigger(string name)
		{
			SetTrigger(StringToHash(name));
		}

		public void SetTrigger(int id)
		{
			parameters[id] = true;
			StartClip(id);
		}

		public void ResetTrigger(string name)
		{
			ResetTrigger(StringToHash(name));
		}

		public void ResetTrigger(int id)
		{
			parameters[id] = false;
		}

		public void SetBool(string name, bool value)
		{
			SetParameter(StringToHash(name), value);
		}

		public void SetBool(int id, bool value)
		{
			SetParameter(id, value);
		}

		public bool GetBool(string name)
		{
			return GetParameter<bool>(StringToHash(name));
		}

		public void SetFloat(string name, float value)
		{
			SetParameter(StringToHash(name), value);
		}

		public void SetFloat(int id, float value)
		{
			SetParameter(id, value);
		}

		public float GetFloat(int id)
		{
			return GetParameter<float>(id);
		}

		public void SetInteger(string name, int value)
		{
			SetParameter(StringToHash(name), value);
		}

		public int GetInteger(string name)
		{
			return GetParameter<int>(StringToHash(name));
		}

		/// <summary>
		/// An unknown name is added with the next index, so this never gives the -1 that Unity
		/// gives for a missing layer.
		/// </summary>
		public int GetLayerIndex(string layerName)
		{
			if (!layers.Contains(layerName))
				layers.Add(layerName);
			return layers.IndexOf(layerName);
		}

		public void SetLayerWeight(int layerIndex, float weight)
		{
			layerWeights[layerIndex] = weight;
		}

		public float GetLayerWeight(int layerIndex)
		{
			float w;
			return layerWeights.TryGetValue(layerIndex, out w) ? w : layerIndex == 0 ? 1 : 0;
		}

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			foreach (StateMachineBehaviour b in stateBehaviours)
				if (b is T)
					return (T)b;
			// On a placeholder object a missing behaviour is created and kept, where Unity gives
			// null.
			if (!gameObject.placeholder)
				return null;
			T added = ScriptableObject.CreateInstance<T>();
			stateBehaviours.Add(added);
			return added;
		}
	}

	public struct AnimatorStateInfo
	{
		internal int nameHash;
		public float normalizedTime { get; internal set; }

		public bool IsName(string name)
		{
			return Animator.StringToHash(name) == nameHash;
		}
	}

	public struct AnimatorTransitionInfo
	{
	}

	public class AnimationClip : Object
	{
		/// <summary>
		/// Always 0.5 s, whatever the clip; Unity gives the clip's own length.
		/// </summary>
		public float length { get { return 0.5f; } }

		/// <summary>
		/// Poses nothing; Unity would sample the clip onto the object.
		/// </summary>
		public void SampleAnimation(GameObject go, float time)
		{
		}
	}

	public sealed class AnimationEvent
	{
		public Object objectReferenceParameter { get; set; }
	}
}
