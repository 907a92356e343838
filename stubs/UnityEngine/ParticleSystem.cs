// Stand-in for the Unity engine's ParticleSystem (not the real engine): keeps its play state; no particles.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public bool isPaused { get; private set; }

		public void Play()
		{
			isPlaying = true;
			isPaused = false;
		}

		public void Stop()
		{
			isPlaying = false;
			isPaused = false;
		}

		public void Pause()
		{
			isPlaying = false;
			isPaused = true;
		}
	}
}
