// Stand-in for Unity's physics (engine host), written from the game's callers: bodies move by velocity and gravity; sphere/box overlaps send trigger and collision messages; a body hitting a still solid bounces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		static readonly Vector3 G = new(0, -9.81f);
		public static Vector3 gravity = G;
		static HashSet<(Collider, Collider)> on = new();

		internal static void Reset() { gravity = G; on.Clear(); }

		static List<T> All<T>() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToList();

		// shape of one collider this step: centre p, h a sphere's radius in every part or a box's half size along its axes q, b a bound of both
		class S
		{
			public Collider c;
			public Rigidbody r;
			public Vector3 p, h;
			public Quaternion q;
			public float b;
			public bool sphere, trigger, dynamic, untagged;
		}

		// pairs: a trigger with a solid, or two triggers when one is tagged (as the project's layers keep bullets, beams and the car's trigger apart);
		// two solids when exactly one moves by physics: it is pushed out and bounces
		internal static void Simulate(float dt)
		{
			var bs = All<Rigidbody>();
			var cs = All<Collider>();
			int k = Math.Clamp((int)(bs.Select(b => b.velocity.magnitude).DefaultIfEmpty().Max() * dt / .05f) + 1, 1, 16);
			var now = new HashSet<(Collider, Collider)>();
			var ev = new List<(Collider, Collider, string)>();
			for (int i = 0; i < k; i++)
			{
				foreach (var b in bs) b.Step(dt / k);
				Pass(cs, now, ev);
			}
			on = now;
			foreach (var (a, b, m) in ev)
			{
				Send(a, b, m);
				Send(b, a, m);
			}
		}

		// one substep, short enough that a falling ball can't pass through the ground
		static void Pass(List<Collider> l, HashSet<(Collider, Collider)> now, List<(Collider, Collider, string)> ev)
		{
			var cs = l.Select(c =>
			{
				var t = c.transform;
				var s = Abs(t.lossyScale);
				var r = c.GetComponent<Rigidbody>();
				var x = new S { c = c, r = r, p = t.TransformPoint(c.center), q = t.rotation, sphere = c is SphereCollider, trigger = c.isTrigger, dynamic = r && !r.isKinematic, untagged = c.tag == "Untagged" };
				x.h = c is SphereCollider sc ? Vector3.one * (sc.radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z))) : Vector3.Scale(((BoxCollider)c).size, s) * .5f;
				x.b = x.sphere ? x.h.x : x.h.magnitude;
				return x;
			}).ToList();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					S a = cs[i], b = cs[j];
					bool trigger = a.trigger || b.trigger;
					// Two solids that both move by physics are skipped here, unlike Unity, which
					// collides them.
					if (a.c.gameObject == b.c.gameObject || (trigger ? a.trigger && b.trigger && a.untagged && b.untagged : a.dynamic == b.dynamic) || (a.p - b.p).magnitude > a.b + b.b + .01f) continue;
					if (b.dynamic) (a, b) = (b, a);
					if (!Hit(a, b, out var n, out float d)) continue;
					if (!trigger)
					{
						if (d > 0) { a.c.transform.position += n * d; a.p += n * d; }
						float vn = Vector3.Dot(a.r.velocity, n);
						// The normal velocity is reflected in full, so bodies bounce without loss;
						// Unity's default material has zero bounciness.
						if (vn < 0) a.r.velocity -= n * (2 * vn);
					}
					if (now.Contains((a.c, b.c)) || now.Contains((b.c, a.c))) continue;
					now.Add((a.c, b.c));
					// No Exit messages and no OnCollisionStay are ever sent here, unlike Unity.
					if (!on.Contains((a.c, b.c)) && !on.Contains((b.c, a.c))) ev.Add((a.c, b.c, trigger ? "OnTriggerEnter" : "OnCollisionEnter"));
					else if (trigger) ev.Add((a.c, b.c, "OnTriggerStay"));
				}
		}

		static void Send(Collider to, Collider o, string m)
		{
			if (to && o && to.gameObject.activeInHierarchy && o.gameObject.activeInHierarchy)
				to.gameObject.SendMessage(m, m[2] == 'T' ? o : new Collision { gameObject = o.gameObject, collider = o });
		}

		static Vector3 Abs(Vector3 v) => new(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));

		// the smallest part of o; n is its axis, signed as s
		static float Min(Vector3 o, Vector3 s, out Vector3 n)
		{
			s = new(s.x < 0 ? -1 : 1, s.y < 0 ? -1 : 1, s.z < 0 ? -1 : 1);
			if (o.x <= o.y && o.x <= o.z) { n = new(s.x, 0); return o.x; }
			if (o.y <= o.z) { n = new(0, s.y); return o.y; }
			n = new(0, 0, s.z);
			return o.z;
		}

		// true when a and b touch; n points from b to a, d is how far a must move along n to part
		static bool Hit(S a, S b, out Vector3 n, out float d)
		{
			if (a.sphere && b.sphere)
			{
				var v = a.p - b.p;
				n = v.magnitude > 0 ? v.normalized : Vector3.up;
				d = a.b + b.b - v.magnitude;
			}
			else if (a.sphere || b.sphere)
			{
				var (o, x) = a.sphere ? (a, b) : (b, a);
				var p = Quaternion.Inverse(x.q) * (o.p - x.p);
				var h = x.h;
				var v = p - new Vector3(Mathf.Clamp(p.x, -h.x, h.x), Mathf.Clamp(p.y, -h.y, h.y), Mathf.Clamp(p.z, -h.z, h.z));
				float m = v.magnitude;
				if (m > 0) { n = v / m; d = o.b - m; }
				else d = o.b + Min(h - Abs(p), p, out n);
				n = x.q * n * (a.sphere ? 1 : -1);
			}
			else d = Min(Ext(a) + Ext(b) - Abs(a.p - b.p), a.p - b.p, out n);
			return d > -1e-3f;
		}

		// half size of a box's world-aligned bounds
		static Vector3 Ext(S c) => Abs(c.q * Vector3.right) * c.h.x + Abs(c.q * Vector3.up) * c.h.y + Abs(c.q * Vector3.forward) * c.h.z;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
	}

	public class SphereCollider : Collider
	{
		public float radius = .5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		Vector3 v;
		bool asleep;
		public bool useGravity = true, isKinematic;
		public Vector3 angularVelocity;
		public Vector3 velocity { get => v; set { v = value; asleep = false; } }
		public void Sleep() { asleep = true; v = angularVelocity = Vector3.zero; }
		public void WakeUp() => asleep = false;

		internal void Step(float dt)
		{
			if (asleep || isKinematic) return;
			if (useGravity) v += Physics.gravity * dt;
			transform.position += v * dt;
			if (angularVelocity != Vector3.zero) transform.eulerAngles += angularVelocity * (Mathf.Rad2Deg * dt);
		}
	}
}
