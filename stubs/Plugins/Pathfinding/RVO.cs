// Stand-in for the A* Pathfinding Project's local avoidance (Pathfinding.RVO): an RVOSimulator
// component steps a Simulator once a frame; each agent moves on the x/z plane at its desired
// velocity (at most MaxSpeed), slowed along the line to each agent it would reach within
// AgentTimeHorizon and pushed apart from agents it overlaps. Locked agents stand still but are
// avoided. There are no obstacles.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding.RVO
{
	[Flags]
	public enum RVOLayer
	{
		DefaultAgent = 1
	}

	public interface IAgent
	{
		/// <summary>Where the agent is (x/z plane, y the height).</summary>
		Vector3 InterpolatedPosition { get; }
		/// <summary>The velocity of the last step.</summary>
		Vector3 Velocity { get; }
		Vector3 DesiredVelocity { get; set; }
		float Radius { get; set; }
		float Height { get; set; }
		float MaxSpeed { get; set; }
		float NeighbourDist { get; set; }
		int MaxNeighbours { get; set; }
		float AgentTimeHorizon { get; set; }
		float ObstacleTimeHorizon { get; set; }
		bool Locked { get; set; }
		bool DebugDraw { get; set; }
		RVOLayer Layer { get; set; }
		RVOLayer CollidesWith { get; set; }
		/// <summary>The obstacle corners near the agent (none: the stand-in has no obstacles).</summary>
		List<Vector3> NeighbourObstacles { get; }

		void Teleport(Vector3 pos);

		void SetYPosition(float yCoordinate);
	}

	class Agent : IAgent
	{
		Vector3 position;

		public Vector3 InterpolatedPosition
		{
			get { return position; }
		}

		public Vector3 Velocity { get; internal set; }
		public Vector3 DesiredVelocity { get; set; }
		public float Radius { get; set; }
		public float Height { get; set; }
		public float MaxSpeed { get; set; }
		public float NeighbourDist { get; set; }
		public int MaxNeighbours { get; set; }
		public float AgentTimeHorizon { get; set; }
		public float ObstacleTimeHorizon { get; set; }
		public bool Locked { get; set; }
		public bool DebugDraw { get; set; }
		public RVOLayer Layer { get; set; }
		public RVOLayer CollidesWith { get; set; }
		public List<Vector3> NeighbourObstacles { get; } = new List<Vector3>();

		internal Vector3 newVelocity;

		public Agent(Vector3 pos)
		{
			position = pos;
			Layer = RVOLayer.DefaultAgent;
			CollidesWith = (RVOLayer)(-1);
		}

		public void Teleport(Vector3 pos)
		{
			position = pos;
			Velocity = Vector3.zero;
		}

		public void SetYPosition(float yCoordinate)
		{
			position.y = yCoordinate;
		}

		internal void Move(float dt)
		{
			Velocity = newVelocity;
			position += newVelocity * dt;
		}
	}

	public class Simulator
	{
		readonly List<Agent> agents = new List<Agent>();

		public IAgent AddAgent(Vector3 position)
		{
			Agent a = new Agent(position);
			agents.Add(a);
			return a;
		}

		/// <summary>Adds an agent that was removed earlier.</summary>
		public IAgent AddAgent(IAgent agent)
		{
			Agent a = (Agent)agent;
			if (!agents.Contains(a))
				agents.Add(a);
			return a;
		}

		public void RemoveAgent(IAgent agent)
		{
			agents.Remove((Agent)agent);
		}

		static Vector3 Flat(Vector3 v)
		{
			return new Vector3(v.x, 0f, v.z);
		}

		static Vector3 ClampMagnitude(Vector3 v, float max)
		{
			float m = v.magnitude;
			return m > max && m > 0f ? v * (max / m) : v;
		}

		internal void Update(float dt)
		{
			if (dt <= 0f)
				return;
			foreach (Agent a in agents)
				a.newVelocity = a.Locked ? Vector3.zero : Avoid(a, dt);
			foreach (Agent a in agents)
				a.Move(dt);
		}

		Vector3 Avoid(Agent a, float dt)
		{
			Vector3 v = ClampMagnitude(Flat(a.DesiredVelocity), a.MaxSpeed);
			List<Agent> near = new List<Agent>();
			foreach (Agent b in agents)
			{
				if (b != a && (b.Layer & a.CollidesWith) != 0 && Flat(b.InterpolatedPosition - a.InterpolatedPosition).magnitude < a.NeighbourDist + b.Radius)
					near.Add(b);
			}
			near.Sort((x, y) => Flat(x.InterpolatedPosition - a.InterpolatedPosition).sqrMagnitude.CompareTo(Flat(y.InterpolatedPosition - a.InterpolatedPosition).sqrMagnitude));
			for (int i = 0; i < near.Count && i < a.MaxNeighbours; i++)
			{
				Agent b = near[i];
				Vector3 d = Flat(b.InterpolatedPosition - a.InterpolatedPosition);
				float dist = d.magnitude;
				float minDist = a.Radius + b.Radius;
				Vector3 dir = dist > 1e-5f ? d / dist : Vector3.right;
				if (dist < minDist)
				{
					// Overlapping: each moves out by half the overlap.
					v -= dir * ((minDist - dist) * 0.5f / dt);
					continue;
				}
				float closing = Vector3.Dot(v - b.Velocity, dir);
				if (closing <= 0f)
					continue;
				float timeToContact = (dist - minDist) / closing;
				if (timeToContact < a.AgentTimeHorizon)
					v -= dir * (closing * (1f - timeToContact / a.AgentTimeHorizon));
			}
			return ClampMagnitude(v, a.MaxSpeed);
		}
	}

	/// <summary>The scene's local avoidance simulation, stepped once a frame.</summary>
	public class RVOSimulator : MonoBehaviour
	{
		Simulator simulator;

		public Simulator GetSimulator()
		{
			if (simulator == null)
				simulator = new Simulator();
			return simulator;
		}

		void Update()
		{
			GetSimulator().Update(Time.deltaTime);
		}
	}
}
