// Stand-in for Unity's UnityEngine (engine host): the frame loop the player runs, time, scene loading, logging.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, unscaledTime, unscaledDeltaTime, timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object m) => Console.WriteLine(m);
		public static void LogWarning(object m) => Console.WriteLine("Warning: " + m);
		/// <summary>
		/// Besides printing, this stub counts each error in Host.Errors, which Host.Reset sets back
		/// to zero.
		/// </summary>
		public static void LogError(object m) { Host.Errors++; Console.WriteLine("Error: " + m); }
	}

	public static class Host
	{
		internal static int frame;
		public static int Errors;
		public static event Action Ticked, ResetHooks;
		public static IEnumerable<GameObject> Roots => GameObject.all.Where(g => g.transform.p is null).ToArray();
		public static void Step(float dt)
		{
			SceneManager.Load();
			frame++;
			Time.unscaledDeltaTime = dt; Time.unscaledTime += dt;
			// Here deltaTime is the full step times timeScale, without the cap Unity applies
			// through Time.maximumDeltaTime.
			Time.deltaTime = dt * Time.timeScale; Time.time += Time.deltaTime;
			Try(() => Input.BeginFrame(dt));
			foreach (var b in Behaviour.all.ToArray()) if (b.on && !b.started) { b.started = true; Object.Call(b, "Start"); }
			Each("Update");
			Try(() => Physics.Simulate(Time.deltaTime));
			Coroutine.Tick();
			Try(() => Animator.TickAll(Time.deltaTime));
			Try(() => ParticleSystem.TickAll(Time.deltaTime));
			Try(() => Ticked?.Invoke());
			Each("LateUpdate");
			Object.Flush();
			SceneManager.Load();
		}
		static void Each(string m) { foreach (var b in Behaviour.all.ToArray()) if (b.on && b.started) Object.Call(b, m); }
		static void Try(Action a) { try { a(); } catch (Exception e) { Debug.LogError(e); } }
		public static void Wait(float s, float dt = 1f / 60f) { for (; s > 1e-4f; s -= dt) Step(dt); }
		public static void Reset()
		{
			foreach (var g in GameObject.all) { g.dead = true; g.comps.ForEach(c => c.dead = true); }
			GameObject.all.Clear(); Behaviour.all.Clear(); Coroutine.list.Clear(); Object.dq.Clear();
			Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0; Time.timeScale = 1;
			SceneManager.pending = -1; Errors = 0;
			Input.Reset(); Physics.Reset(); Random.Seed(1);
			ResetHooks?.Invoke();
		}
		public static bool Click(string path)
		{
			var g = GameObject.Find(path);
			var b = g ? g.GetComponent<UI.Button>() : null;
			if (!b || !b.isActiveAndEnabled || !b.interactable) return false;
			Try(b.onClick.Invoke);
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static Dictionary<int, Action> b = new();
		internal static int pending = -1;
		public static void Register(int i, Action a) => b[i] = a;
		public static void LoadScene(int i) => pending = i;
		internal static void Load()
		{
			if (pending < 0) return;
			int i = pending; pending = -1;
			foreach (var g in Host.Roots) if (!g.keep) Object.Kill(g);
			if (b.TryGetValue(i, out var a)) a(); else Debug.LogError("Scene " + i + " is not registered");
		}
	}
}
