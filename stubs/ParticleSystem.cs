// Stand-in for the game engine's ParticleSystem: no particles, only playing state and a count of emitted particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public int emitted;
		bool playing;
		double pending;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }

		public void Stop() { playing = false; }

		public void Emit(int count) { emitted += count; }

		internal override void Tick(float dt)
		{
			if (!playing) return;
			pending += emissionRate * dt;
			int n = (int)(pending + 1e-6);
			emitted += n;
			pending -= n;
		}
	}
}
