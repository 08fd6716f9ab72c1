// Stand-in for the A* Pathfinding Project (namespace Pathfinding, global AstarPath): the Seeker
// answers every request at once with the straight path from start to end (there is no graph), and
// the types the game's delegates and attributes name.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The scene's pathfinding system; only named by the game's delegates here.</summary>
public class AstarPath : MonoBehaviour
{
}

namespace Pathfinding
{
	/// <summary>Named by the game's delegates; the stand-in has no graphs.</summary>
	public abstract class NavGraph
	{
	}

	/// <summary>Named by the game's delegates; the stand-in has no graph nodes.</summary>
	public abstract class GraphNode
	{
	}

	/// <summary>Named by the game's scan delegate.</summary>
	public struct Progress
	{
	}

	/// <summary>Shows an enum field as flags in the inspector.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class AstarEnumFlagAttribute : PropertyAttribute
	{
	}

	public class Path
	{
		readonly List<object> claimedBy = new List<object>();

		/// <summary>The points of the path, from start to end.</summary>
		public List<Vector3> vectorPath = new List<Vector3>();

		public bool error { get; internal set; }

		/// <summary>Marks the path as in use by o (until o releases it).</summary>
		public void Claim(object o)
		{
			if (claimedBy.Contains(o))
				throw new ArgumentException("You have already claimed the path with that object");
			claimedBy.Add(o);
		}

		public void Release(object o, bool silent = false)
		{
			if (!claimedBy.Remove(o) && !silent)
				Debug.LogError("You are releasing a path which is not claimed by this object");
		}
	}

	/// <summary>A path from one point to another.</summary>
	public class ABPath : Path
	{
	}

	public class Seeker : MonoBehaviour
	{
		/// <summary>Calls callback with the straight path from start to end.</summary>
		public Path StartPath(Vector3 start, Vector3 end, Action<Path> callback)
		{
			ABPath p = new ABPath();
			p.vectorPath.Add(start);
			p.vectorPath.Add(end);
			if (callback != null)
				callback(p);
			return p;
		}
	}
}
