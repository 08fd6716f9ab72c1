// Stand-in for Unity's UnityEngine.AudioSource: what a sound source plays and how loud. Nothing is
// heard; a played clip counts as playing for its length of unscaled time (so a blank clip, of length
// 0, ends at once), as do one-shots.
using System;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		AudioClip m_Clip;
		float m_Volume = 1f;
		bool m_Loop;
		bool m_Mute;
		bool m_PlayOnAwake = true;
		int m_Priority = 128;

		/// <summary>Play was called and not Stop since.</summary>
		[NonSerialized]
		bool m_Playing;
		/// <summary>Time.unscaledTime when Play was called.</summary>
		[NonSerialized]
		float m_PlayStart;
		/// <summary>Time.unscaledTime when the last one-shot ends.</summary>
		[NonSerialized]
		float m_OneShotEnd = float.NegativeInfinity;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool loop
		{
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		public bool mute
		{
			get { return m_Mute; }
			set { m_Mute = value; }
		}

		public bool playOnAwake
		{
			get { return m_PlayOnAwake; }
			set { m_PlayOnAwake = value; }
		}

		public int priority
		{
			get { return m_Priority; }
			set { m_Priority = Mathf.Clamp(value, 0, 256); }
		}

		bool clipPlaying
		{
			get { return m_Playing && m_Clip != null && (m_Loop || Time.unscaledTime - m_PlayStart < m_Clip.length); }
		}

		public bool isPlaying
		{
			get { return clipPlaying || Time.unscaledTime < m_OneShotEnd; }
		}

		/// <summary>Plays the clip from its start.</summary>
		public void Play()
		{
			m_Playing = true;
			m_PlayStart = Time.unscaledTime;
		}

		public void Stop()
		{
			m_Playing = false;
			m_OneShotEnd = float.NegativeInfinity;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null)
				return;
			m_OneShotEnd = Mathf.Max(m_OneShotEnd, Time.unscaledTime + clip.length);
		}
	}
}
