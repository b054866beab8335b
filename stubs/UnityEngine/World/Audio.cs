// Stand-in for the Unity engine (UnityEngine): audio clips and sources keep time as if playing; nothing is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		[SerializeField] int m_Samples;
		[SerializeField] int m_Channels = 1;
		[SerializeField] int m_Frequency = 44100;

		internal AudioClip() { }

		/// <summary>A silent clip of the given length in samples.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, m_Samples = lengthSamples, m_Channels = channels, m_Frequency = frequency };
		}

		public int samples => m_Samples;
		public int channels => m_Channels;
		public int frequency => m_Frequency;
		public float length => m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
		public static bool pause;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook() { EngineHooks.Reset += () => { volume = 1f; pause = false; }; }
	}

	/// <summary>Plays for the clip's length in unscaled time (times pitch), looping if asked; advanced each frame.</summary>
	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;
		[NonSerialized] bool m_Playing, m_Paused;
		[NonSerialized] float m_Time, m_Delay;

		static readonly List<AudioSource> active = new List<AudioSource>();

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			EngineHooks.Update += Advance;
			EngineHooks.Reset += active.Clear;
		}

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public bool isPlaying => m_Playing && !m_Paused;

		public float time
		{
			get { return m_Time; }
			set { m_Time = Math.Max(0f, value); }
		}

		public int timeSamples
		{
			get { return m_Clip != null ? (int)(m_Time * m_Clip.frequency) : 0; }
			set { m_Time = m_Clip != null && m_Clip.frequency > 0 ? (float)value / m_Clip.frequency : 0f; }
		}

		public void Play() { StartPlaying(0f); }
		public void PlayDelayed(float delay) { StartPlaying(Math.Max(0f, delay)); }

		void StartPlaying(float delay)
		{
			// A disabled or inactive source returns silently here, whereas Unity also refuses to
			// play it but logs a warning.
			if (m_Clip == null || !enabled || !gameObject.activeInHierarchy) return;
			m_Playing = true;
			m_Paused = false;
			m_Time = 0f;
			m_Delay = delay;
			if (!active.Contains(this)) active.Add(this);
		}

		public void Stop()
		{
			m_Playing = m_Paused = false;
			m_Time = 0f;
			m_Delay = 0f;
		}

		public void Pause() { if (m_Playing) m_Paused = true; }

		static void Advance()
		{
			float dt = Time.unscaledDeltaTime;
			for (int i = active.Count - 1; i >= 0; i--)
			{
				AudioSource s = active[i];
				if (s == null || !s.m_Playing) { active.RemoveAt(i); continue; }
				if (!s.enabled || !s.gameObject.activeInHierarchy) { s.Stop(); active.RemoveAt(i); continue; }
				if (s.m_Paused || AudioListener.pause) continue;
				float step = dt;
				if (s.m_Delay > 0f)
				{
					float used = Math.Min(s.m_Delay, step);
					s.m_Delay -= used;
					step -= used;
				}
				s.m_Time += step * Math.Abs(s.m_Pitch);
				float length = s.m_Clip != null ? s.m_Clip.length : 0f;
				if (s.m_Time < length) continue;
				if (s.m_Loop && length > 0f) s.m_Time %= length;
				else if (!s.m_Loop && s.m_Delay <= 0f) { s.Stop(); active.RemoveAt(i); }
			}
		}
	}
}
