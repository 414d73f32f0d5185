// Stand-in for Unity's particle system (engine host): plays when it becomes active, stops by itself a second later; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public class ParticleSystem : Behaviour
	{
		float t;
		void OnEnable() => t = 1;
		public bool isStopped => t <= 0;

		internal static void TickAll(float dt)
		{
			foreach (var p in all.OfType<ParticleSystem>()) if (p.on) p.t -= dt;
		}
	}
}
