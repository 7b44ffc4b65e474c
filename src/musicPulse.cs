/*
 * Derives a beat index from the mixer clock. The loop is split into 192 chunks of 22050 samples
 * each at baseLength 4233600, so beat runs from 0 to 191.
 */
using System;
using UnityEngine;

[System.Serializable]
public class musicPulse : MonoBehaviour
{
	public MusicMixer mixerS;
	private float musicChunk;
	private float timeChunk;
	private int beat;
	private float musicTime;
	private int bar;
	private bool beating;
	public musicPulse()
	{
		musicChunk = 192f;
	}
	public virtual void Update()
	{
		if (beating)
			MusicTime();
	}
	public virtual void OnLevelWasLoaded(int level)
	{
		// Beat tracking stops on level 13 and resumes after any other level load.
		beating = !(level == 13);
	}
	public virtual void Start()
	{
		timeChunk = mixerS.BaseLength() / musicChunk;
	}
	public virtual void MusicTime()
	{
		musicTime = mixerS.BaseTime();
		int currentBeat = (int)(musicTime / timeChunk);
		if (currentBeat != beat)
		{
			beat = currentBeat;
		}
	}
	public virtual int GetBeat()
	{
		return beat;
	}
}
