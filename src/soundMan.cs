using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The flower's sounds: the shape sound at each stage, and pausing every source under this object.
/// </summary>
[Serializable]
public class soundMan : MonoBehaviour
{
	public AudioSource shapeSource;
	private List<AudioSource> pausedSources = new List<AudioSource>();
	private bool paused;

	public virtual void PlayShape()
	{
		if (shapeSource && shapeSource.clip)
			shapeSource.PlayOneShot(shapeSource.clip);
	}

	public virtual void PauseGame(bool on)
	{
		if (on == paused)
			return;
		paused = on;
		if (on)
		{
			foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
				if (source.isPlaying)
				{
					source.Pause();
					pausedSources.Add(source);
				}
		}
		else
		{
			foreach (AudioSource source in pausedSources)
				if (source)
					source.Play();
			pausedSources.Clear();
		}
	}
}
