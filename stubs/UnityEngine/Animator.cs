// Stand-in for Unity's Animator (engine host): no clips; parameters set by the game fire the events the scene registers with AddEvent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		record E(string p, int v, float d, string m, object a);

		E[] ev = { };
		static Dictionary<Animator, List<(float t, E e)>> due = new();

		// host side: when SetInteger(parameter, value) or SetTrigger(parameter) is called (parameter null: when the animator becomes active), send method(argument) to its object after delay
		public void AddEvent(string parameter, int value, float delay, string method, object argument = null) => ev = [.. ev, new E(parameter, value, delay, method, argument)];

		// host side: a clip that animates an object's active state: when SetInteger(parameter, value) is called, target is switched off
		public void AddSwitch(string parameter, int value, GameObject target) => off = [.. off, (parameter, value, target)];
		(string p, int v, GameObject g)[] off = { };

		public void SetInteger(string name, int value)
		{
			foreach (var o in off) if (o.p == name && o.v == value) o.g.SetActive(false);
			Arm(name, value, false);
		}
		public void SetTrigger(string name) => Arm(name, 0, true);
		void OnEnable() => Arm(null, 0, true);
		void OnDisable() => due.Remove(this);

		void Arm(string n, int v, bool t)
		{
			foreach (var e in ev)
				if (e.p == n && (t || e.v == v))
				{
					if (!due.TryGetValue(this, out var l)) due[this] = l = new();
					l.Add((e.d, e));
				}
		}

		internal static void TickAll(float dt)
		{
			foreach (var (a, l) in due.ToArray())
			{
				if (!a) { due.Remove(a); continue; }
				if (!a.isActiveAndEnabled) continue;
				var go = new List<E>();
				for (int i = 0; i < l.Count; i++)
				{
					l[i] = (l[i].t - dt, l[i].e);
					if (l[i].t <= 0) { go.Add(l[i].e); l.RemoveAt(i--); }
				}
				foreach (var e in go)
					if (a.isActiveAndEnabled) a.gameObject.SendMessage(e.m, e.a);
			}
		}
	}
}
