// Stand-in for the game engine's AudioSource: silent playback whose position (timeSamples) advances with game time.
using System;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public bool bypassEffects;
		public bool ignoreListenerVolume;
		public int priority = 128;
		public bool mute;
		public int oneShots;
		public AudioClip lastOneShot;
		float vol = 1f;
		double pos;
		bool playing, paused;

		public float volume
		{
			get { return vol; }
			set { vol = Mathf.Clamp01(value); }
		}

		public int timeSamples
		{
			get { return (int)pos; }
			set { pos = Math.Max(0, value); }
		}

		public bool isPlaying { get { return playing && !paused; } }

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			paused = false;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			pos = 0;
		}

		public void Pause()
		{
			if (playing) paused = true;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			oneShots++;
			lastOneShot = clip;
		}

		// Play on Awake: the first frame the source is on an active object (or when the loop calls it at Awake).
		internal void AwakeSource()
		{
			awoken = true;
			if (playOnAwake) Play();
		}

		internal override void Tick(float dt)
		{
			if (!awoken) AwakeSource();
			if (!enabled || !isPlaying || clip == null) return;
			pos += (double)clip.frequency * dt * pitch;
			if (pos < clip.samples) return;
			if (loop && clip.samples > 0) pos %= clip.samples;
			else Stop();
		}

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			AudioSource a = (AudioSource)source;
			vol = a.vol;
			pos = 0;
			playing = false;
			paused = false;
		}
	}
}
