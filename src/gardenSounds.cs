using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garden's sounds: the dial's turning loop, birds as loud as the gardens are grown, and the
/// rate and dome one-shots.
/// </summary>
[Serializable]
public class gardenSounds : MonoBehaviour
{
	public AudioSource turnSource;
	public AudioSource birdSource;
	public AudioSource rateSource;
	public AudioSource domeSource;
	private cameraControl cameraS;
	private bool turning;
	private bool gamePaused;
	private float birdVolume;
	private List<AudioSource> pausedSources = new List<AudioSource>();

	public virtual void Update()
	{
		if (gamePaused)
			return;
		// The turn speed runs 0 to 0.2, so full speed is full volume; after release it dies away.
		float goal = turning ? cameraS.GetTurnSoundSpeed() * 5f : 0f;
		turnSource.volume = Mathf.Lerp(turnSource.volume, goal, Time.deltaTime * 4f);
		if (!turning && turnSource.volume < 0.01f)
			turnSource.Stop();
		birdSource.volume = Mathf.Lerp(birdSource.volume, birdVolume, Time.deltaTime * 0.5f);
	}

	public virtual void Turn(bool on, cameraControl thisCameraS)
	{
		cameraS = thisCameraS;
		turning = on;
		if (on && !turnSource.isPlaying)
		{
			turnSource.volume = 0;
			turnSource.Play();
		}
	}

	/// <summary>
	/// The birds' volume is the mean state (0 to 1) of the unlocked gardens.
	/// </summary>
	public virtual void StartBirds(float[] gardens, int lastUnlocked, int flowerID)
	{
		int count = Mathf.Min(lastUnlocked, gardens.Length - 1);
		float sum = 0;
		for (int i = 1; i <= count; i++)
			sum += Mathf.Clamp01(gardens[i]);
		birdVolume = count > 0 ? sum / count : 0;
		if (!birdSource.isPlaying)
		{
			birdSource.volume = 0;
			birdSource.Play();
		}
	}

	public virtual void PlayRate()
	{
		rateSource.PlayOneShot(rateSource.clip);
	}

	public virtual void DomeSound()
	{
		domeSource.PlayOneShot(domeSource.clip);
	}

	/// <summary>
	/// Pausing holds every playing source; resuming plays on just those.
	/// </summary>
	public virtual void PauseGame(bool on)
	{
		gamePaused = on;
		if (on)
		{
			foreach (AudioSource s in new AudioSource[] { turnSource, birdSource, rateSource, domeSource })
				if (s.isPlaying)
				{
					s.Pause();
					pausedSources.Add(s);
				}
		}
		else
		{
			foreach (AudioSource s in pausedSources)
				s.Play();
			pausedSources.Clear();
		}
	}
}
