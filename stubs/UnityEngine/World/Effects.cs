// Stand-in for the Unity engine (UnityEngine): particle systems, animators, legacy animation and text meshes as kept state.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[SerializeField] bool m_EnableEmission = true;
		[NonSerialized] bool m_Playing;
		[NonSerialized] int m_Emitted;

		[Obsolete("enableEmission property is deprecated. Use emission.enabled instead.")]
		public bool enableEmission { get { return m_EnableEmission; } set { m_EnableEmission = value; } }
		public bool isPlaying => m_Playing;

		public void Play() { Play(true); }
		public void Play(bool withChildren) { ForEach(withChildren, p => p.m_Playing = true); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { ForEach(withChildren, p => p.m_Playing = false); }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { ForEach(withChildren, p => p.m_Emitted = 0); }
		/// <summary>Emits count particles at once; nothing is simulated, only counted.</summary>
		public void Emit(int count) { m_Emitted += count; }

		void ForEach(bool withChildren, Action<ParticleSystem> act)
		{
			if (!withChildren) { act(this); return; }
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) act(p);
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		[NonSerialized] float m_NormalizedTime;

		[Obsolete("ForceStateNormalizedTime is deprecated. Please use Play or CrossFade instead.")]
		public void ForceStateNormalizedTime(float normalizedTime) { m_NormalizedTime = normalizedTime; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal AnimationClip m_Clip;
		internal bool m_Playing;
		public string name;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;

		public AnimationClip clip => m_Clip;
		public float length => m_Clip != null ? m_Clip.length : 0f;
		public bool enabled { get { return m_Playing; } set { m_Playing = value; } }
	}

	/// <summary>Legacy animation: states advance their time while playing (scaled time, times speed).</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] List<string> m_ClipNames = new List<string>();
		[NonSerialized] List<AnimationState> m_States;

		static readonly List<Animation> playing = new List<Animation>();

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			EngineHooks.Update += Advance;
			EngineHooks.Reset += playing.Clear;
		}

		List<AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new List<AnimationState>();
					for (int i = 0; i < m_Clips.Count; i++)
						m_States.Add(NewState(m_ClipNames[i], m_Clips[i]));
				}
				return m_States;
			}
		}

		static AnimationState NewState(string name, AnimationClip clip) =>
			new AnimationState { name = name, m_Clip = clip, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default };

		public AnimationState this[string name] => States.Find(s => s.name == name);

		public bool isPlaying => States.Exists(s => s.m_Playing);

		/// <summary>Plays the default clip from its current state time.</summary>
		public bool Play()
		{
			AnimationState s = States.Find(st => st.m_Clip == clip && clip != null);
			return s != null && Play(s.name);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in States) o.m_Playing = o == s;
			if (!playing.Contains(this)) playing.Add(this);
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in States) { s.m_Playing = false; s.time = 0f; }
		}

		public IEnumerator GetEnumerator() => States.GetEnumerator();

		static void Advance()
		{
			for (int i = playing.Count - 1; i >= 0; i--)
			{
				Animation a = playing[i];
				if (a == null || !a.isPlaying) { playing.RemoveAt(i); continue; }
				if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
				foreach (AnimationState s in a.States)
				{
					if (!s.m_Playing) continue;
					s.time += Time.deltaTime * s.speed;
					if (s.time < s.length) continue;
					// PingPong states stop and rewind at the end here, unlike Unity, which plays
					// them back and forth.
					if (s.wrapMode == WrapMode.Loop && s.length > 0f) s.time %= s.length;
					else if (s.wrapMode != WrapMode.ClampForever) { s.m_Playing = false; s.time = 0f; }
				}
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
