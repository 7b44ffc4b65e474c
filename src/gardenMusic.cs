/*
 * Starts and stops garden music through the sibling MixerInterface. Track 20 plays at once, and
 * track 21 follows after a delay.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class gardenMusic : MonoBehaviour
{
	private MixerInterface mixerS;
	public gardenMusic()
	{
	}
	public virtual void Start()
	{
		mixerS = (MixerInterface)GetComponent(typeof(MixerInterface));
	}
	public virtual void GardenMusic(bool on, bool notFailed)
	{
		if (on)
		{
			mixerS.StartBaseTrack();
			mixerS.PlayTrack(20, true, 1f, false);
			float melodyDelay = 0;
			// A failed run delays the melody by ten seconds instead of starting it at once.
			if (!notFailed)
				melodyDelay = 10;
			StartCoroutine(StartMelody(melodyDelay));
		}
		else
		{
			// This cancels a melody that is still waiting to start.
			StopAllCoroutines();
			mixerS.StopSyncing();
			mixerS.FadeOut(2f, 0.5f);
		}
	}
	public virtual IEnumerator StartMelody(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		mixerS.PlayTrack(21, true, 1f);
	}
	public virtual void EndParty()
	{
		mixerS.PlayTrack(22, true, 1f);
	}
}
