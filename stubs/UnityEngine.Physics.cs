// Stand-in for the Unity engine's physics (UnityEngine), not PhysX: colliders are boxes of their
// size centred on their object, bodies move by their velocity each fixed step, and colliders that
// start to overlap get OnTriggerEnter or OnCollisionEnter. Particle systems that play cast a ray.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>The Rigidbody on this object or the nearest above it.</summary>
		internal Rigidbody body
		{
			get
			{
				for (Transform t = transform; t; t = t.parent)
				{
					Rigidbody b = t.GetComponent<Rigidbody>();
					if (b)
						return b;
				}
				return null;
			}
		}

		/// <summary>The Rigidbody's transform where the collider sits under one, else its own.</summary>
		internal Transform root => body ? body.transform : transform;

		internal bool Overlaps(Collider o)
		{
			Vector3 d = transform.position - o.transform.position, s = (size + o.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}

		/// <summary>The distance along the ray to the box, or -1 where it misses or starts inside.</summary>
		internal float Cast(Vector3 origin, Vector3 dir)
		{
			Vector3 c = transform.position, h = size / 2;
			float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, e = { h.x, h.y, h.z };
			if (Enumerable.Range(0, 3).All(i => Math.Abs(o[i]) < e[i]))
				return -1;
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (Math.Abs(o[i]) > e[i])
						return -1;
					continue;
				}
				float a = (-e[i] - o[i]) / d[i], b = (e[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public enum ForceMode
	{
		Impulse
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		/// <summary>The Rigidbody's transform where the collider sits under one.</summary>
		public Transform transform => collider.root;
	}

	public class Collision
	{
		public Transform transform;
		public GameObject gameObject => transform.gameObject;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<T> Live<T>() where T : Component => Engine.objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<T>()).ToList();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			Vector3 dir = direction / direction.magnitude;
			hit = default;
			float best = maxDistance;
			foreach (Collider c in Live<Collider>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
			{
				float d = c.Cast(origin, dir);
				if (d >= 0 && d <= best)
				{
					best = d;
					hit = new RaycastHit { point = origin + dir * d, collider = c };
				}
			}
			return hit.collider != null;
		}

		/// <summary>One fixed step: bodies move, new contacts are reported, playing particles cast.</summary>
		internal static void Step()
		{
			foreach (Rigidbody b in Live<Rigidbody>())
			{
				b.transform.position += b.velocity * Engine.step;
				b.velocity *= Math.Max(0, 1 - b.drag * Engine.step);
			}
			Dictionary<Collider, Rigidbody> all = Live<Collider>().Where(c => c.enabled).ToDictionary(c => c, c => c.body);
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all.Keys.Where(c => all[c]))
				foreach (Collider b in all.Keys)
					if (all[a] != all[b] && a.Overlaps(b) && !now.Contains((b, a)))
						now.Add((a, b));
			foreach (var (a, b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))).ToList())
			{
				if (!a || !b)
					continue;
				if (a.isTrigger || b.isTrigger)
				{
					Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
					Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { transform = b.root });
					Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { transform = a.root });
				}
			}
			touching = now;
			foreach (ParticleSystem p in Live<ParticleSystem>().Where(p => p.playing))
				if (Raycast(p.transform.position, p.transform.forward, out RaycastHit hit))
				{
					p.hits.Clear();
					p.hits.Add(new ParticleCollisionEvent { intersection = hit.point, other = hit.collider.gameObject });
					Engine.SendAll(p.gameObject, "OnParticleCollision", hit.collider.gameObject);
				}
		}
	}

	public struct ParticleCollisionEvent
	{
		public Vector3 intersection;
		internal GameObject other;
	}

	/// <summary>While it plays, each fixed step casts a ray along its forward and reports a hit to its own object.</summary>
	public class ParticleSystem : Component
	{
		internal bool playing;
		internal List<ParticleCollisionEvent> hits = new List<ParticleCollisionEvent>();

		public void Play() => playing = true;

		/// <summary>Fills the list with the last step's hits on that object.</summary>
		public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> events)
		{
			events.Clear();
			events.AddRange(hits.Where(h => h.other == go));
			return events.Count;
		}
	}
}
