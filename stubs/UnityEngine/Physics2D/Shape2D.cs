// Stand-in machinery for Unity's 2D physics shapes: a world-space circle or convex polygon, with the
// overlap, contact and sweep tests that Physics2D queries and the contact pass use.
using System;

namespace UnityEngine
{
	internal sealed class Shape2D
	{
		const float Eps = 1e-6f;

		public readonly bool isCircle;
		public readonly Vector2 center;
		public readonly float radius;
		/// <summary>Polygon corners, counter-clockwise (null for a circle).</summary>
		public readonly Vector2[] verts;

		Shape2D(bool isCircle, Vector2 center, float radius, Vector2[] verts)
		{
			this.isCircle = isCircle;
			this.center = center;
			this.radius = radius;
			this.verts = verts;
		}

		public static Shape2D Circle(Vector2 center, float radius)
		{
			return new Shape2D(true, center, Math.Max(0f, radius), null);
		}

		/// <summary>A convex polygon from its corners in either winding.</summary>
		public static Shape2D Polygon(Vector2[] corners)
		{
			float area = 0f;
			Vector2 c = Vector2.zero;
			for (int i = 0; i < corners.Length; i++)
			{
				Vector2 a = corners[i], b = corners[(i + 1) % corners.Length];
				area += a.x * b.y - b.x * a.y;
				c += a;
			}
			if (area < 0f)
				Array.Reverse(corners);
			return new Shape2D(false, c / corners.Length, 0f, corners);
		}

		/// <summary>A box of the given size centred on center, turned by angle degrees.</summary>
		public static Shape2D Box(Vector2 center, Vector2 size, float angle)
		{
			float rad = angle * Mathf.Deg2Rad;
			Vector2 ax = new Vector2((float)Math.Cos(rad), (float)Math.Sin(rad)) * (size.x * 0.5f);
			Vector2 ay = new Vector2(-(float)Math.Sin(rad), (float)Math.Cos(rad)) * (size.y * 0.5f);
			return Polygon(new[] { center - ax - ay, center + ax - ay, center + ax + ay, center - ax + ay });
		}

		public void GetAabb(out Vector2 min, out Vector2 max)
		{
			if (isCircle)
			{
				min = center - new Vector2(radius, radius);
				max = center + new Vector2(radius, radius);
				return;
			}
			min = max = verts[0];
			foreach (Vector2 v in verts)
			{
				min = new Vector2(Math.Min(min.x, v.x), Math.Min(min.y, v.y));
				max = new Vector2(Math.Max(max.x, v.x), Math.Max(max.y, v.y));
			}
		}

		static float Cross(Vector2 a, Vector2 b)
		{
			return a.x * b.y - a.y * b.x;
		}

		/// <summary>Outward unit normal of edge i (zero for a degenerate edge).</summary>
		Vector2 EdgeNormal(int i)
		{
			Vector2 e = verts[(i + 1) % verts.Length] - verts[i];
			float len = e.magnitude;
			return len < Eps ? Vector2.zero : new Vector2(e.y / len, -e.x / len);
		}

		static Vector2 ClosestOnSegment(Vector2 a, Vector2 b, Vector2 p)
		{
			Vector2 e = b - a;
			float len2 = e.sqrMagnitude;
			if (len2 < Eps * Eps)
				return a;
			float t = Mathf.Clamp01(Vector2.Dot(p - a, e) / len2);
			return a + e * t;
		}

		public bool Contains(Vector2 p)
		{
			if (isCircle)
				return (p - center).sqrMagnitude <= radius * radius;
			for (int i = 0; i < verts.Length; i++)
				if (Cross(verts[(i + 1) % verts.Length] - verts[i], p - verts[i]) < -Eps)
					return false;
			return true;
		}

		/// <summary>The point of this shape nearest to p (p itself when inside).</summary>
		public Vector2 ClosestPoint(Vector2 p)
		{
			if (Contains(p))
				return p;
			if (isCircle)
				return center + (p - center).normalized * radius;
			Vector2 best = verts[0];
			float bestD = float.MaxValue;
			for (int i = 0; i < verts.Length; i++)
			{
				Vector2 q = ClosestOnSegment(verts[i], verts[(i + 1) % verts.Length], p);
				float d = (q - p).sqrMagnitude;
				if (d < bestD)
				{
					bestD = d;
					best = q;
				}
			}
			return best;
		}

		void Project(Vector2 axis, out float min, out float max)
		{
			if (isCircle)
			{
				float c = Vector2.Dot(center, axis);
				min = c - radius;
				max = c + radius;
				return;
			}
			min = max = Vector2.Dot(verts[0], axis);
			for (int i = 1; i < verts.Length; i++)
			{
				float d = Vector2.Dot(verts[i], axis);
				if (d < min) min = d;
				if (d > max) max = d;
			}
		}

		public static bool Overlap(Shape2D a, Shape2D b)
		{
			if (a.isCircle && b.isCircle)
			{
				float r = a.radius + b.radius;
				return (a.center - b.center).sqrMagnitude <= r * r;
			}
			if (a.isCircle)
				return (b.ClosestPoint(a.center) - a.center).sqrMagnitude <= a.radius * a.radius;
			if (b.isCircle)
				return (a.ClosestPoint(b.center) - b.center).sqrMagnitude <= b.radius * b.radius;
			return SeparatingAxes(a, b, a) && SeparatingAxes(a, b, b);
		}

		/// <summary>False when one of owner's edge normals separates a and b.</summary>
		static bool SeparatingAxes(Shape2D a, Shape2D b, Shape2D owner)
		{
			for (int i = 0; i < owner.verts.Length; i++)
			{
				Vector2 n = owner.EdgeNormal(i);
				if (n == Vector2.zero)
					continue;
				a.Project(n, out float a0, out float a1);
				b.Project(n, out float b0, out float b1);
				if (a1 < b0 - Eps || b1 < a0 - Eps)
					return false;
			}
			return true;
		}

		/// <summary>Contact of two overlapping shapes: a point and the normal pointing from b towards a.</summary>
		public static void Contact(Shape2D a, Shape2D b, out Vector2 point, out Vector2 normal)
		{
			if (a.isCircle && b.isCircle)
			{
				Vector2 d = a.center - b.center;
				normal = d.sqrMagnitude > Eps * Eps ? d.normalized : Vector2.up;
				point = ((b.center + normal * b.radius) + (a.center - normal * a.radius)) * 0.5f;
				return;
			}
			if (a.isCircle)
			{
				CirclePolygonContact(a, b, out point, out normal);
				return;
			}
			if (b.isCircle)
			{
				CirclePolygonContact(b, a, out point, out normal);
				normal = -normal;
				return;
			}

			// Polygons: the axis of least penetration, and the corners lying inside the other shape.
			float best = float.MaxValue;
			normal = Vector2.up;
			foreach (Shape2D owner in new[] { a, b })
				for (int i = 0; i < owner.verts.Length; i++)
				{
					Vector2 n = owner.EdgeNormal(i);
					if (n == Vector2.zero)
						continue;
					a.Project(n, out float a0, out float a1);
					b.Project(n, out float b0, out float b1);
					float depth = Math.Min(a1, b1) - Math.Max(a0, b0);
					if (depth < best)
					{
						best = depth;
						normal = n;
					}
				}
			if (Vector2.Dot(a.center - b.center, normal) < 0f)
				normal = -normal;
			Vector2 sum = Vector2.zero;
			int count = 0;
			foreach (Vector2 v in a.verts)
				if (b.Contains(v)) { sum += v; count++; }
			foreach (Vector2 v in b.verts)
				if (a.Contains(v)) { sum += v; count++; }
			point = count > 0 ? sum / count : (a.center + b.center) * 0.5f;
		}

		/// <summary>Contact of circle c with polygon p: normal from p towards the circle.</summary>
		static void CirclePolygonContact(Shape2D c, Shape2D p, out Vector2 point, out Vector2 normal)
		{
			if (!p.Contains(c.center))
			{
				point = p.ClosestPoint(c.center);
				Vector2 d = c.center - point;
				normal = d.sqrMagnitude > Eps * Eps ? d.normalized : (c.center - p.center).normalized;
				return;
			}
			// Centre inside: push out through the nearest edge.
			float best = float.MinValue;
			normal = Vector2.up;
			point = c.center;
			for (int i = 0; i < p.verts.Length; i++)
			{
				Vector2 n = p.EdgeNormal(i);
				if (n == Vector2.zero)
					continue;
				float dist = Vector2.Dot(c.center - p.verts[i], n);
				if (dist > best)
				{
					best = dist;
					normal = n;
					point = c.center - n * dist;
				}
			}
		}

		// ---- sweeps ---------------------------------------------------------------------------------

		/// <summary>
		/// Moves 'moving' from where it is along the unit direction dir, up to maxDistance, and finds the
		/// first touch with 'target' (which must not overlap it at the start). point is on the target's
		/// surface; normal is the target's surface normal there (facing the moving shape).
		/// </summary>
		public static bool Sweep(Shape2D moving, Vector2 dir, float maxDistance, Shape2D target, out float distance, out Vector2 point, out Vector2 normal)
		{
			distance = 0f;
			point = normal = Vector2.zero;
			if (dir == Vector2.zero)
				return false;
			if (moving.isCircle)
			{
				if (!RayRounded(moving.center, dir, target, moving.radius, out distance, out Vector2 n))
					return false;
				if (distance > maxDistance)
					return false;
				Vector2 at = moving.center + dir * distance;
				normal = n;
				point = at - n * moving.radius;
				return true;
			}
			if (target.isCircle)
			{
				// The same as the circle moving the other way against the polygon.
				if (!RayRounded(target.center, -dir, moving, target.radius, out distance, out Vector2 n))
					return false;
				if (distance > maxDistance)
					return false;
				normal = -n;
				point = target.center + normal * target.radius;
				return true;
			}
			return SweepPolygons(moving, dir, maxDistance, target, out distance, out point, out normal);
		}

		/// <summary>Ray from origin along unit dir against shape grown by r; n is the grown surface normal.</summary>
		static bool RayRounded(Vector2 origin, Vector2 dir, Shape2D shape, float r, out float t, out Vector2 n)
		{
			t = float.MaxValue;
			n = Vector2.zero;
			if (shape.isCircle)
				return RayCircle(origin, dir, shape.center, shape.radius + r, ref t, ref n);
			bool hit = false;
			for (int i = 0; i < shape.verts.Length; i++)
			{
				Vector2 en = shape.EdgeNormal(i);
				if (en == Vector2.zero)
					continue;
				float dn = Vector2.Dot(dir, en);
				if (dn >= 0f)
					continue;
				Vector2 a = shape.verts[i] + en * r, b = shape.verts[(i + 1) % shape.verts.Length] + en * r;
				float ti = Vector2.Dot(a - origin, en) / dn;
				if (ti < 0f || ti >= t)
					continue;
				Vector2 q = origin + dir * ti;
				Vector2 e = b - a;
				float s = Vector2.Dot(q - a, e) / e.sqrMagnitude;
				if (s < -Eps || s > 1f + Eps)
					continue;
				t = ti;
				n = en;
				hit = true;
			}
			if (r > 0f)
				foreach (Vector2 v in shape.verts)
					if (RayCircle(origin, dir, v, r, ref t, ref n))
						hit = true;
			return hit;
		}

		static bool RayCircle(Vector2 origin, Vector2 dir, Vector2 c, float r, ref float t, ref Vector2 n)
		{
			Vector2 m = origin - c;
			float b = Vector2.Dot(m, dir);
			float cc = m.sqrMagnitude - r * r;
			if (cc > 0f && b > 0f)
				return false;
			float disc = b * b - cc;
			if (disc < 0f)
				return false;
			float ti = Math.Max(0f, -b - (float)Math.Sqrt(disc));
			if (ti >= t)
				return false;
			t = ti;
			Vector2 d = origin + dir * ti - c;
			n = d.sqrMagnitude > Eps * Eps ? d.normalized : -dir;
			return true;
		}

		/// <summary>Separating-axis sweep of two convex polygons.</summary>
		static bool SweepPolygons(Shape2D a, Vector2 dir, float maxDistance, Shape2D b, out float distance, out Vector2 point, out Vector2 normal)
		{
			float enter = float.MinValue, exit = float.MaxValue;
			Vector2 axis = Vector2.zero;
			bool axisOfA = false;
			distance = 0f;
			point = normal = Vector2.zero;
			foreach (Shape2D owner in new[] { a, b })
				for (int i = 0; i < owner.verts.Length; i++)
				{
					Vector2 n = owner.EdgeNormal(i);
					if (n == Vector2.zero)
						continue;
					a.Project(n, out float a0, out float a1);
					b.Project(n, out float b0, out float b1);
					float v = Vector2.Dot(dir, n);
					if (Math.Abs(v) < Eps)
					{
						if (a1 < b0 || b1 < a0)
							return false;
						continue;
					}
					float t0 = (b0 - a1) / v, t1 = (b1 - a0) / v;
					if (t0 > t1)
					{
						float tmp = t0;
						t0 = t1;
						t1 = tmp;
					}
					if (t0 > enter)
					{
						enter = t0;
						axis = n;
						axisOfA = owner == a;
					}
					exit = Math.Min(exit, t1);
				}
			if (enter > exit || exit < 0f || enter > maxDistance)
				return false;
			distance = Math.Max(0f, enter);
			normal = Vector2.Dot(axis, dir) > 0f ? -axis : axis;
			// The touching corners: a's nearest to b when b's face is hit, else b's nearest to a.
			Vector2 shift = dir * distance;
			Vector2[] pts = axisOfA ? b.verts : a.verts;
			float sign = axisOfA ? 1f : -1f;
			float best = float.MinValue;
			foreach (Vector2 v in pts)
				best = Math.Max(best, sign * Vector2.Dot(v + (axisOfA ? Vector2.zero : shift), normal));
			Vector2 sum = Vector2.zero;
			int count = 0;
			foreach (Vector2 v in pts)
			{
				Vector2 w = v + (axisOfA ? Vector2.zero : shift);
				if (sign * Vector2.Dot(w, normal) >= best - 1e-4f * Math.Max(1f, Math.Abs(best)))
				{
					sum += w;
					count++;
				}
			}
			point = sum / count;
			return true;
		}
	}
}
