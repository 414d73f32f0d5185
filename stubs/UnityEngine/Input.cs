// Stand-in for Unity's input (engine host): one finger that the host puts down, moves and lifts; the mouse button 0 follows it.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		// q: touch asked, r: release asked, d: finger down, b: began this frame, e: ended this frame; p/l: position now/last frame, n: asked position
		static bool q, r, d, b, e;
		static Vector2 p, l, n;

		public static void HostTouch(Vector2 s) { n = s; if (!d || r) q = true; }
		public static void HostRelease() { if (d || q) r = true; }
		internal static void Reset() { q = r = d = b = e = false; p = l = n = default; }

		internal static void BeginFrame(float dt)
		{
			b = e = false;
			l = p;
			if (d && r) { d = r = false; e = true; }
			else if (!d && q) { d = b = true; q = false; l = p = n; }
			else if (d) p = n;
		}

		public static int touchCount => d || e ? 1 : 0;
		public static Touch GetTouch(int i) => new Touch { position = p, phase = b ? TouchPhase.Began : e ? TouchPhase.Ended : p.x != l.x || p.y != l.y ? TouchPhase.Moved : TouchPhase.Stationary };
		public static bool GetMouseButton(int i) => i == 0 && d;
		public static bool GetMouseButtonUp(int i) => i == 0 && e;
		public static Vector3 mousePosition => new Vector3(p.x, p.y, 0);

		// "Mouse X": the finger's move along x this frame, a tenth of a unit per pixel
		public static float GetAxis(string a) => a == "Mouse X" && d ? (p.x - l.x) * .1f : 0;
	}
}
