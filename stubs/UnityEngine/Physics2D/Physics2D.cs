// Stand-in for Unity's UnityEngine.Physics2D: shape queries over the colliders that are enabled on
// active objects (filtered by GameObject.layer and transform depth z; casts return hits nearest
// first), and a contact pass run every frame on UnityPlayerLoop.onUpdate: two colliders, at least one
// of them with a Rigidbody2D (on its object or a parent), that start to overlap send
// OnCollisionEnter2D (OnTriggerEnter2D if either is a trigger) to the objects on both sides, unless
// the layer collision matrix says their layers ignore each other. The matrix is the project's
// setting: read from ProjectSettings/Physics2DSettings.txt beside the data folder (lines
// "ignore <layers> <layers>", layers given as numbers and ranges like 18-23, comma separated), and
// changed with IgnoreLayerCollision. The same pass turns spinning 3D Rigidbody objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		static readonly List<Collider2D> s_colliders = new List<Collider2D>();
		static readonly HashSet<Collider2D> s_registered = new HashSet<Collider2D>(ReferenceEqualityComparer.Instance);
		static HashSet<(int, int)> s_touching = new HashSet<(int, int)>();
		static readonly List<Rigidbody> s_spinning = new List<Rigidbody>();
		static bool s_hooked;
		static readonly int[] s_ignore = new int[32];
		static string s_settingsPath;

		/// <summary>
		/// A layer1 outside 0 to 31 throws IndexOutOfRangeException from the array here; Unity
		/// checks both layers and throws ArgumentOutOfRangeException.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			LoadSettings();
			if (ignore)
			{
				s_ignore[layer1] |= 1 << layer2;
				s_ignore[layer2] |= 1 << layer1;
			}
			else
			{
				s_ignore[layer1] &= ~(1 << layer2);
				s_ignore[layer2] &= ~(1 << layer1);
			}
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			LoadSettings();
			return (s_ignore[layer1] & (1 << layer2)) != 0;
		}

		/// <summary>Reads the layer collision matrix of the project the data folder belongs to, once per folder.</summary>
		static void LoadSettings()
		{
			string path = System.IO.Path.Combine(UnityPlayerLoop.dataPath, "..", "ProjectSettings", "Physics2DSettings.txt");
			if (path == s_settingsPath)
				return;
			s_settingsPath = path;
			Array.Clear(s_ignore, 0, s_ignore.Length);
			if (!System.IO.File.Exists(path))
				return;
			foreach (string raw in System.IO.File.ReadAllLines(path))
			{
				string[] words = raw.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length != 3 || words[0] != "ignore")
					continue;
				foreach (int a in Layers(words[1]))
					foreach (int b in Layers(words[2]))
						IgnoreLayerCollision(a, b);
			}
		}

		static IEnumerable<int> Layers(string list)
		{
			foreach (string part in list.Split(','))
			{
				string[] range = part.Split('-');
				int from = int.Parse(range[0]), to = int.Parse(range[range.Length - 1]);
				for (int i = from; i <= to; i++)
					yield return i;
			}
		}

		// ---- registry ---------------------------------------------------------------------------

		internal static void Register(Collider2D collider)
		{
			Hook();
			if (s_registered.Add(collider))
				s_colliders.Add(collider);
		}

		internal static void Unregister(Collider2D collider)
		{
			if (s_registered.Remove(collider))
				s_colliders.Remove(collider);
		}

		internal static void Track(Rigidbody body)
		{
			Hook();
			if (!s_spinning.Contains(body))
				s_spinning.Add(body);
		}

		static void Hook()
		{
			if (s_hooked)
				return;
			s_hooked = true;
			UnityPlayerLoop.onUpdate += Step;
		}

		static bool Accept(Collider2D c, int layerMask, float minDepth, float maxDepth)
		{
			if ((layerMask & (1 << c.gameObject.layer)) == 0)
				return false;
			float z = c.transform.position.z;
			if (z < minDepth || z > maxDepth)
				return false;
			Rigidbody2D body = c.attachedRigidbody;
			return body == null || body.simulated;
		}

		// ---- casts ------------------------------------------------------------------------------

		/// <summary>All hits of shape moved along direction up to distance, nearest first.</summary>
		static List<RaycastHit2D> Cast(Shape2D shape, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth)
		{
			Vector2 dir = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in s_colliders.ToArray())
			{
				if (!Accept(c, layerMask, minDepth, maxDepth))
					continue;
				Shape2D target = c.GetShape();
				if (target == null)
					continue;
				if (Shape2D.Overlap(shape, target))
				{
					// Overlapping at the start: hit at distance 0.
					Vector2 point, normal;
					if (target.Contains(shape.center))
					{
						point = shape.center;
						normal = -dir;
					}
					else
					{
						point = target.ClosestPoint(shape.center);
						normal = (shape.center - point).normalized;
					}
					hits.Add(new RaycastHit2D(shape.center, point, normal, 0f, 0f, c));
				}
				else if (Shape2D.Sweep(shape, dir, distance, target, out float t, out Vector2 point, out Vector2 normal))
				{
					float fraction = float.IsInfinity(distance) ? 0f : t / distance;
					hits.Add(new RaycastHit2D(shape.center + dir * t, point, normal, t, fraction, c));
				}
			}
			// OrderBy is stable: registration order among equal distances.
			return hits.OrderBy(h => h.distance).ToList();
		}

		static int Fill(List<RaycastHit2D> hits, RaycastHit2D[] results)
		{
			int n = Math.Min(hits.Count, results.Length);
			for (int i = 0; i < n; i++)
				results[i] = hits[i];
			return n;
		}

		static RaycastHit2D First(List<RaycastHit2D> hits)
		{
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			return First(Cast(Shape2D.Circle(origin, 0f), direction, distance, layerMask, minDepth, maxDepth));
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			return Cast(Shape2D.Circle(origin, 0f), direction, distance, layerMask, minDepth, maxDepth).ToArray();
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			return Fill(Cast(Shape2D.Circle(origin, 0f), direction, distance, layerMask, minDepth, maxDepth), results);
		}

		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			return First(Cast(Shape2D.Circle(origin, radius), direction, distance, layerMask, minDepth, maxDepth));
		}

		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			return Cast(Shape2D.Circle(origin, radius), direction, distance, layerMask, minDepth, maxDepth).ToArray();
		}

		public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			return Fill(Cast(Shape2D.Circle(origin, radius), direction, distance, layerMask, minDepth, maxDepth), results);
		}

		public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			return Cast(Shape2D.Box(origin, size, angle), direction, distance, layerMask, minDepth, maxDepth).ToArray();
		}

		// ---- overlaps ---------------------------------------------------------------------------

		static List<Collider2D> Overlap(Shape2D shape, int layerMask, float minDepth, float maxDepth)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in s_colliders.ToArray())
			{
				if (!Accept(c, layerMask, minDepth, maxDepth))
					continue;
				Shape2D target = c.GetShape();
				if (target != null && Shape2D.Overlap(shape, target))
					found.Add(c);
			}
			return found;
		}

		/// <summary>
		/// Returns the first match in registration order; Unity returns the overlapping collider
		/// with the lowest z.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			List<Collider2D> found = Overlap(Shape2D.Circle(point, 0f), layerMask, minDepth, maxDepth);
			return found.Count > 0 ? found[0] : null;
		}

		/// <summary>
		/// As in OverlapPoint, the first registered match wins here, not the one with the lowest z
		/// as in Unity.
		/// </summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			List<Collider2D> found = Overlap(Shape2D.Circle(point, radius), layerMask, minDepth, maxDepth);
			return found.Count > 0 ? found[0] : null;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			return Overlap(Shape2D.Circle(point, radius), layerMask, minDepth, maxDepth).ToArray();
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers, float minDepth = -Mathf.Infinity, float maxDepth = Mathf.Infinity)
		{
			List<Collider2D> found = Overlap(Shape2D.Circle(point, radius), layerMask, minDepth, maxDepth);
			int n = Math.Min(found.Count, results.Length);
			for (int i = 0; i < n; i++)
				results[i] = found[i];
			return n;
		}

		// ---- per-frame pass ---------------------------------------------------------------------

		struct Entry
		{
			public Collider2D collider;
			public Rigidbody2D body;
			public Shape2D shape;
			public Vector2 min, max;
		}

		/// <summary>
		/// Runs once per frame from onUpdate rather than on Unity's fixed physics step. It sends
		/// only the Enter messages, never Stay or Exit. It never reads bodyType, so kinematic or
		/// static bodies report contacts with each other, which Unity does not do by default.
		/// </summary>
		static void Step()
		{
			float dt = Time.deltaTime;
			// 3D bodies turn here by Time.deltaTime once each frame, while Unity advances them in
			// its fixed step; AddRelativeTorque still scales by Time.fixedDeltaTime.
			foreach (Rigidbody body in s_spinning.ToArray())
			{
				if (body == null)
					s_spinning.RemoveAll(b => ReferenceEquals(b, body));
				else if (body.gameObject.activeInHierarchy)
					body.Step(dt);
			}

			List<Entry> entries = new List<Entry>();
			foreach (Collider2D c in s_colliders.ToArray())
			{
				Rigidbody2D body = c.attachedRigidbody;
				if (body != null && !body.simulated)
					continue;
				Shape2D shape = c.GetShape();
				if (shape == null)
					continue;
				Entry e = new Entry { collider = c, body = body, shape = shape };
				shape.GetAabb(out e.min, out e.max);
				entries.Add(e);
			}

			LoadSettings();
			HashSet<(int, int)> touching = new HashSet<(int, int)>();
			List<(Entry, Entry)> started = new List<(Entry, Entry)>();
			for (int i = 0; i < entries.Count; i++)
			{
				Entry a = entries[i];
				for (int j = i + 1; j < entries.Count; j++)
				{
					Entry b = entries[j];
					if (a.body == null && b.body == null)
						continue;
					if (a.body != null && ReferenceEquals(a.body, b.body))
						continue;
					if ((s_ignore[a.collider.gameObject.layer] & (1 << b.collider.gameObject.layer)) != 0)
						continue;
					if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y)
						continue;
					if (!Shape2D.Overlap(a.shape, b.shape))
						continue;
					int ia = a.collider.m_instanceId, ib = b.collider.m_instanceId;
					(int, int) key = ia < ib ? (ia, ib) : (ib, ia);
					touching.Add(key);
					if (!s_touching.Contains(key))
						started.Add((a, b));
				}
			}
			s_touching = touching;

			foreach ((Entry a, Entry b) in started)
			{
				if (!s_registered.Contains(a.collider) || !s_registered.Contains(b.collider))
					continue;
				if (a.collider.isTrigger || b.collider.isTrigger)
				{
					Send(a, "OnTriggerEnter2D", b.collider);
					if (s_registered.Contains(a.collider) && s_registered.Contains(b.collider))
						Send(b, "OnTriggerEnter2D", a.collider);
					continue;
				}
				// Each collision carries exactly one contact point. For two polygons it is the
				// average of the corners lying inside the other shape, while Unity can report two
				// points for such a pair.
				Shape2D.Contact(a.shape, b.shape, out Vector2 point, out Vector2 normal);
				Send(a, "OnCollisionEnter2D", new Collision2D(b.collider, a.collider, b.body, a.body,
					new[] { new ContactPoint2D(point, normal, b.collider, a.collider) }));
				if (s_registered.Contains(a.collider) && s_registered.Contains(b.collider))
					Send(b, "OnCollisionEnter2D", new Collision2D(a.collider, b.collider, a.body, b.body,
						new[] { new ContactPoint2D(point, -normal, a.collider, b.collider) }));
			}
		}

		/// <summary>Sends the message to the collider's object and, if it is elsewhere, its body's object.</summary>
		static void Send(Entry receiver, string message, object arg)
		{
			GameObject go = receiver.collider.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			if (receiver.body != null && receiver.body.gameObject != go && receiver.body.gameObject != null)
				receiver.body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
