// Stand-in for Unity's UnityEngine.Vector2Int: a 2D integer vector.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A 2D integer vector whose equality compares x and y exactly, and which converts implicitly
	/// to Vector2.
	/// </summary>
	public struct Vector2Int : IEquatable<Vector2Int>
	{
		private int m_X;
		private int m_Y;

		public Vector2Int(int x, int y)
		{
			m_X = x;
			m_Y = y;
		}

		public int x { get { return m_X; } set { m_X = value; } }
		public int y { get { return m_Y; } set { m_Y = value; } }

		public static implicit operator Vector2(Vector2Int v) { return new Vector2(v.x, v.y); }

		public static bool operator ==(Vector2Int lhs, Vector2Int rhs) { return lhs.x == rhs.x && lhs.y == rhs.y; }
		public static bool operator !=(Vector2Int lhs, Vector2Int rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Vector2Int && Equals((Vector2Int)other); }
		public bool Equals(Vector2Int other) { return x == other.x && y == other.y; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }

		public override string ToString() { return string.Format("({0}, {1})", x, y); }
	}
}
