// Stand-in for Unity's UnityEngine.ParticleSystem (with its MainModule, EmissionModule, ShapeModule,
// ColorBySpeedModule, MinMaxCurve and MinMaxGradient) and the ParticleSystemGradientMode and
// ParticleSystemStopBehavior enums. No particles are simulated: the system keeps its settings and its
// play state; a played system that does not loop stops after its duration of game time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemGradientMode
	{
		Color = 0,
		TwoColors = 2
	}

	public enum ParticleSystemStopBehavior
	{
		StopEmitting = 1
	}

	public sealed class ParticleSystem : Component
	{
		float m_Duration = 5f;
		bool m_Loop = true;
		MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
		bool m_EmissionEnabled = true;
		MinMaxCurve m_RateOverTime = new MinMaxCurve(10f);
		bool m_ShapeEnabled = true;
		float m_ShapeRadius = 1f;
		float m_ShapeArc = 360f;
		bool m_ColorBySpeedEnabled;
		MinMaxGradient m_ColorBySpeedColor = new MinMaxGradient(Color.white);

		/// <summary>Played and not stopped since (possibly paused).</summary>
		[NonSerialized]
		bool m_Playing;
		[NonSerialized]
		bool m_Paused;
		/// <summary>Game time played before the current run of unpaused play.</summary>
		[NonSerialized]
		float m_PlayedBefore;
		/// <summary>Time.time when the current run of unpaused play began.</summary>
		[NonSerialized]
		float m_RunStart;

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		public ShapeModule shape
		{
			get { return new ShapeModule(this); }
		}

		public ColorBySpeedModule colorBySpeed
		{
			get { return new ColorBySpeedModule(this); }
		}

		float playedTime
		{
			get { return m_PlayedBefore + (m_Paused ? 0f : Time.time - m_RunStart); }
		}

		/// <summary>A non-looping system that has played its whole duration.</summary>
		bool finished
		{
			get { return m_Playing && !m_Loop && playedTime >= m_Duration; }
		}

		public bool isPlaying
		{
			get { return m_Playing && !m_Paused && !finished; }
		}

		public bool isStopped
		{
			get { return !m_Playing || finished; }
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				ps.PlaySelf();
		}

		public void Stop()
		{
			Stop(true, ParticleSystemStopBehavior.StopEmitting);
		}

		public void Stop(bool withChildren)
		{
			Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
		}

		/// <summary>Stops the system; with no particles simulated, both behaviours leave nothing alive.</summary>
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.m_Playing = false;
				ps.m_Paused = false;
			}
		}

		public bool IsAlive()
		{
			return IsAlive(true);
		}

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
				if (ps.m_Playing && !ps.finished)
					return true;
			return false;
		}

		void PlaySelf()
		{
			if (m_Playing && m_Paused)
			{
				m_Paused = false;
				m_RunStart = Time.time;
				return;
			}
			if (m_Playing && !finished)
				return;
			m_Playing = true;
			m_Paused = false;
			m_PlayedBefore = 0f;
			m_RunStart = Time.time;
		}

		List<ParticleSystem> Systems(bool withChildren)
		{
			List<ParticleSystem> list = new List<ParticleSystem> { this };
			if (withChildren && gameObject != null)
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
					if (ps != this)
						list.Add(ps);
			return list;
		}

		public struct MainModule
		{
			readonly ParticleSystem m_ParticleSystem;

			internal MainModule(ParticleSystem particleSystem)
			{
				m_ParticleSystem = particleSystem;
			}

			public float duration
			{
				get { return m_ParticleSystem.m_Duration; }
			}

			public bool loop
			{
				get { return m_ParticleSystem.m_Loop; }
				set { m_ParticleSystem.m_Loop = value; }
			}

			public MinMaxGradient startColor
			{
				get { return m_ParticleSystem.m_StartColor; }
				set { m_ParticleSystem.m_StartColor = value; }
			}
		}

		public struct EmissionModule
		{
			readonly ParticleSystem m_ParticleSystem;

			internal EmissionModule(ParticleSystem particleSystem)
			{
				m_ParticleSystem = particleSystem;
			}

			public bool enabled
			{
				get { return m_ParticleSystem.m_EmissionEnabled; }
				set { m_ParticleSystem.m_EmissionEnabled = value; }
			}

			public MinMaxCurve rateOverTime
			{
				get { return m_ParticleSystem.m_RateOverTime; }
				set { m_ParticleSystem.m_RateOverTime = value; }
			}
		}

		public struct ShapeModule
		{
			readonly ParticleSystem m_ParticleSystem;

			internal ShapeModule(ParticleSystem particleSystem)
			{
				m_ParticleSystem = particleSystem;
			}

			public bool enabled
			{
				get { return m_ParticleSystem.m_ShapeEnabled; }
				set { m_ParticleSystem.m_ShapeEnabled = value; }
			}

			public float radius
			{
				get { return m_ParticleSystem.m_ShapeRadius; }
				set { m_ParticleSystem.m_ShapeRadius = value; }
			}

			public float arc
			{
				get { return m_ParticleSystem.m_ShapeArc; }
				set { m_ParticleSystem.m_ShapeArc = value; }
			}
		}

		public struct ColorBySpeedModule
		{
			readonly ParticleSystem m_ParticleSystem;

			internal ColorBySpeedModule(ParticleSystem particleSystem)
			{
				m_ParticleSystem = particleSystem;
			}

			public bool enabled
			{
				get { return m_ParticleSystem.m_ColorBySpeedEnabled; }
				set { m_ParticleSystem.m_ColorBySpeedEnabled = value; }
			}

			public MinMaxGradient color
			{
				get { return m_ParticleSystem.m_ColorBySpeedColor; }
				set { m_ParticleSystem.m_ColorBySpeedColor = value; }
			}
		}

		/// <summary>A value that is a constant (the only form used here).</summary>
		public struct MinMaxCurve
		{
			float m_Constant;

			public MinMaxCurve(float constant)
			{
				m_Constant = constant;
			}

			public float constant
			{
				get { return m_Constant; }
			}

			public static implicit operator MinMaxCurve(float constant)
			{
				return new MinMaxCurve(constant);
			}
		}

		/// <summary>A colour that is one colour (color) or a random pick between two (colorMin, colorMax).</summary>
		public struct MinMaxGradient
		{
			ParticleSystemGradientMode m_Mode;
			Color m_ColorMin;
			Color m_ColorMax;

			public MinMaxGradient(Color color)
			{
				m_Mode = ParticleSystemGradientMode.Color;
				m_ColorMin = Color.black;
				m_ColorMax = color;
			}

			public ParticleSystemGradientMode mode
			{
				get { return m_Mode; }
				set { m_Mode = value; }
			}

			/// <summary>The colour in Color mode (shares its value with colorMax, as in Unity).</summary>
			public Color color
			{
				get { return m_ColorMax; }
				set { m_ColorMax = value; }
			}

			public Color colorMin
			{
				get { return m_ColorMin; }
				set { m_ColorMin = value; }
			}

			public Color colorMax
			{
				get { return m_ColorMax; }
				set { m_ColorMax = value; }
			}

			public static implicit operator MinMaxGradient(Color color)
			{
				return new MinMaxGradient(color);
			}
		}
	}
}
