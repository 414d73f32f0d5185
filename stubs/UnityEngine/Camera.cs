// Stand-in for Unity's camera (engine host), written from the game's callers: a perspective camera that honours its transform's rotation; nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main => all.OfType<Camera>().FirstOrDefault(c => c.on && c.tag == "MainCamera");

		// half height of the view at distance z, and the screen's width over height
		float H(float z) => z * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		static float A => (float)Screen.width / Screen.height;

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = H(v.z);
			return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * h * A, (v.y * 2 - 1) * h, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 v) => ViewportToWorldPoint(new Vector3(v.x / Screen.width, v.y / Screen.height, v.z));

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = H(l.z);
			return new Vector3((l.x / (h * A) + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
		}
	}
}
