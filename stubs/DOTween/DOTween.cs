// Replacement for DOTween (DG.Tweening), written from the game's callers: tweens run over scaled time, advanced on Host.Ticked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum RotateMode { Fast }

	public class Tween
	{
		public TweenCallback onComplete;
		internal object target;
		internal float dur, t;
		internal bool started, done;
		internal Func<Action<float>> begin;
		Action<float> apply;

		public Tween Play() => this;

		internal bool Dead() => target is Component c && (c == null || c.gameObject == null);

		internal virtual bool Targets(object o) => !done && Equals(target, o);

		// advances by dt; returns the time left over once complete, or -1 while running
		internal virtual float Run(float dt)
		{
			if (!started) { started = true; apply = begin?.Invoke(); }
			t += dt;
			if (t < dur) { float k = t / dur; apply?.Invoke(k * (2 - k)); return -1; }
			apply?.Invoke(1);
			return Finish(t - dur);
		}

		internal float Finish(float left)
		{
			done = true;
			onComplete?.Invoke();
			return left;
		}
	}

	public class Tweener : Tween { }

	public class Sequence : Tween
	{
		readonly List<Tween> steps = new List<Tween>();
		int i;

		public Sequence Append(Tween s) { DOTween.live.Remove(s); steps.Add(s); return this; }

		public Sequence AppendCallback(TweenCallback cb) => Append(new Tween { onComplete = cb });

		internal override bool Targets(object o) => !done && steps.Exists(s => s.Targets(o));

		internal override float Run(float dt)
		{
			for (; i < steps.Count; i++)
			{
				if (steps[i].Dead()) { done = true; return -2; }
				if ((dt = steps[i].Run(dt)) < 0) return -1;
			}
			return Finish(dt);
		}
	}

	public static class DOTween
	{
		internal static List<Tween> live = new List<Tween>();

		static DOTween()
		{
			Host.Ticked += Tick;
			Host.ResetHooks += () => live.Clear();
		}

		static void Tick()
		{
			float dt = Time.deltaTime;
			foreach (var tw in live.ToArray())
			{
				if (tw.done) continue;
				try
				{
					if (tw.Dead() || tw.Run(dt) != -1) tw.done = true;
				}
				catch (Exception e) { tw.done = true; Debug.LogError(e); }
			}
			live.RemoveAll(x => x.done);
		}

		internal static T Add<T>(T tw) where T : Tween { live.Add(tw); return tw; }

		public static Sequence Sequence() => Add(new Sequence());

		public static bool IsTweening(object target) => live.Exists(x => x.Targets(target));

		/// <summary>
		/// The destroy argument is ignored in this stub, which only empties the live list; in
		/// DOTween, true also destroys DOTween's own object and resets its settings.
		/// </summary>
		public static void Clear(bool destroy = false) => live.Clear();
	}

	public static class ShortcutExtensions
	{
		static Tweener To(Transform tr, float d, Func<Action<float>> b) => DOTween.Add(new Tweener { target = tr, dur = d, begin = b });

		static Vector3 Lerp(Vector3 a, Vector3 b, float k) => a + (b - a) * k;

		public static Tweener DOScale(this Transform tr, Vector3 v, float d) => To(tr, d, () => { var a = tr.localScale; return k => tr.localScale = Lerp(a, v, k); });

		public static Tweener DOScale(this Transform tr, float v, float d) => tr.DOScale(new Vector3(v, v, v), d);

		public static Tweener DOMoveX(this Transform tr, float v, float d) => To(tr, d, () => { var a = tr.position.x; return k => { var p = tr.position; p.x = a + (v - a) * k; tr.position = p; }; });

		public static Tweener DOMoveY(this Transform tr, float v, float d) => To(tr, d, () => { var a = tr.position.y; return k => { var p = tr.position; p.y = a + (v - a) * k; tr.position = p; }; });

		public static Tweener DOLocalMoveY(this Transform tr, float v, float d) => To(tr, d, () => { var a = tr.localPosition.y; return k => { var p = tr.localPosition; p.y = a + (v - a) * k; tr.localPosition = p; }; });

		// Fast: each angle turns the short way round to its goal
		public static Tweener DOLocalRotate(this Transform tr, Vector3 v, float d, RotateMode m = RotateMode.Fast) => To(tr, d, () =>
		{
			var a = tr.localEulerAngles;
			var e = new Vector3(Turn(a.x, v.x), Turn(a.y, v.y), Turn(a.z, v.z));
			return k => tr.localEulerAngles = k < 1 ? a + e * k : v;
		});

		static float Turn(float a, float b) => ((b - a) % 360 + 540) % 360 - 180;

		// random offsets around the start position, fading out, back at the start at the end
		public static Tweener DOShakePosition(this Transform tr, float d, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) => To(tr, d, () =>
		{
			var a = tr.position;
			var r = new System.Random();
			Func<float> f = () => (float)(r.NextDouble() * 2 - 1);
			// vibrato, randomness and snapping are ignored in this stub, which draws a new random
			// offset on every frame, while DOTween uses vibrato to set how many shakes happen over
			// the duration.
			return k => tr.position = k < 1 ? a + new Vector3(strength.x * f(), strength.y * f(), strength.z * f()) * (fadeOut ? 1 - k : 1) : a;
		});

		public static bool DOIsTweening(this Transform tr) => DOTween.IsTweening(tr);
	}
}
