/*
 * Plays an exit sound on an object that survives scene loads, then destroys that object once the
 * sound has ended, unless the sound is paused.
 */
using System;
using UnityEngine;

[System.Serializable]
public class gardenExit : MonoBehaviour
{
	public AudioSource exitAudio;
	private bool paused;
	public gardenExit()
	{
	}
	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		enabled = false;
	}
	public virtual void StartExit()
	{
		exitAudio.Play();
		enabled = true;
	}
	public virtual void Update()
	{
		if (!paused && !exitAudio.isPlaying)
			UnityEngine.Object.Destroy(gameObject);
	}
	public virtual void PauseExitSound()
	{
		paused = true;
		exitAudio.Pause();
	}
	public virtual void ContinueExitSound()
	{
		paused = false;
		exitAudio.Play();
	}
}
