// Stand-in for Unity's audio source (engine host): playback state only, no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool p;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; p = false; }
		public void Stop() => isPlaying = p = false;
		public void Pause() { p = isPlaying; isPlaying = false; }
		public void UnPause() { isPlaying |= p; p = false; }
	}
}
