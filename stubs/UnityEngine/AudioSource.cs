// Stand-in for Unity's audio source (engine host): playback state only, no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool paused;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; paused = false; }
		public void Stop() => isPlaying = paused = false;
		public void Pause() { paused = isPlaying; isPlaying = false; }
		public void UnPause() { isPlaying |= paused; paused = false; }
	}
}
