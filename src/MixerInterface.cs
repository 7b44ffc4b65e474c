/*
 * Connects scene code to a shared MusicMixer. FindMixer finds the mixer in the UI hierarchy and
 * registers this component's localTracks into consecutive mixer slots, starting at trackAdd. After
 * that, play, stop, volume, timing and fade calls are passed on to the mixer. Without a mixer, the
 * calls log a message, and MusicTime, BaseLength and StartBaseTrack use localBaseTrack instead.
 * PauseGame(true) saves the mixer volumes and then zeroes them, and a later PauseGame(false)
 * writes the saved values back.
 */
using System;
using UnityEngine;

[Serializable]
public class MixerInterface : MonoBehaviour
{
	public MusicMixer mixer;
	public AudioSource[] localTracks;
	public AudioSource localBaseTrack;
	public int trackAdd = 5;
	/// <summary>
	/// Keeps the slot of the first local track, because FindMixer moves trackAdd past it.
	/// </summary>
	int firstFlowerTrack;
	float[] onVolumes;
	public MixerInterface()
	{
		// Runs before the inspector value is applied; Awake takes the scene's trackAdd.
		firstFlowerTrack = trackAdd;
	}
	
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// Captured here, before FindMixer increments trackAdd.
		firstFlowerTrack = trackAdd;
	}
	
	public virtual void InitMusic(bool startFirst)
	{
		FindMixer();
		if (startFirst)
			PlayTrack(firstFlowerTrack, true, 1, true);
	}
	
	public virtual void FindMixer()
	{
		GameObject mixerO = null;
		// The scene lookup runs only when no mixer was assigned in the inspector.
		if (!mixer)
		{
			mixerO = GameObject.Find("/__UI/-Music Mixer");
			if (mixerO)
				mixer = (MusicMixer)mixerO.GetComponent(typeof(MusicMixer));
		}
		if (mixer)
		{
			// With trackAdd 5 and three local tracks, the tracks fill slots 5, 6 and 7 and
			// trackAdd ends at 8, so another FindMixer call would register them again from slot 8.
			foreach (AudioSource track in localTracks)
			{
				mixer.SetTrack(trackAdd, track);
				trackAdd++;
			}
			mixer.CollectTracks();
		}
	}
	
	public virtual void SetVolume(int trackID, float mVolume)
	{
		if (mixer)
		{
			// HardSync runs only when a track at 0.01 volume or below is raised above zero, and it
			// runs before the new volume is stored; lowering a volume or leaving it at zero skips
			// it.
			if (!(mixer.volumes[trackID] > 0.01f) && !(mVolume <= 0))
				mixer.HardSync(trackID);
			mixer.volumes[trackID] = mVolume;
		}
	}

	public virtual void PlayTrack(int trackID, bool playNow, float mVolume)
	{
		PlayTrack(trackID, playNow, mVolume, true);
	}
	
	public virtual void PlayTrack(int trackID, bool playNow, float mVolume, bool fade)
	{
		if (!mixer)
			Debug.Log("PlayTrack didn't have a mixer");
		if (mixer)
			mixer.Music(trackID, playNow, mVolume, fade);
	}
	
	public virtual void StopTrack(int trackID)
	{
		if (!mixer)
			Debug.Log("StopTrack didn't have a mixer");
		if (mixer)
			mixer.Music(trackID, false, 0, true);
	}
	
	public virtual void StopAll()
	{
		if (!mixer)
			Debug.Log("StopAll didn't have a mixer");
		else
			for (int i = 0; i < mixer.mTracks.Length; i++)
				SetVolume(i, 0);
	}
	
	public virtual int MusicTime()
	{
		if (!mixer)
			return localBaseTrack.timeSamples;
		return mixer.BaseTime();
	}
	
	public virtual int BaseLength()
	{
		if (!mixer)
			return localBaseTrack.clip.samples;
		return mixer.BaseLength();
	}
	
	public virtual int MusicLength(int trackNum)
	{
		return mixer.lengths[trackNum];
	}
	
	public virtual void FadeOut(float delayTime, float fadeFactor)
	{
		if (!mixer)
			Debug.Log("FadeOut didn't have a mixer");
		if (mixer)
			mixer.FadeOut(delayTime, gameObject, firstFlowerTrack, fadeFactor);
	}
	
	public virtual void StartBaseTrack()
	{
		if (!mixer)
			Debug.Log("StartBaseTrack didn't have a mixer");
		if (mixer)
			mixer.StartBaseTrack();
		else
			localBaseTrack.Play();
	}
	
	public virtual void StoreVolumes()
	{
		// Without a mixer the snapshot is empty, so a later RestoreVolumes sets nothing.
		onVolumes = new float[mixer ? mixer.volumes.Length : 0];
		for (int i = 0; i < onVolumes.Length; i++)
			onVolumes[i] = mixer.volumes[i];
	}
	
	public virtual void RestoreVolumes()
	{
		// Relies on StoreVolumes having filled onVolumes first.
		for (int i = 0; i < onVolumes.Length; i++)
			SetVolume(i, onVolumes[i]);
	}
	
	public virtual void PauseGame(bool on)
	{
		if (on)
		{
			StoreVolumes();
			StopAll();
		}
		else
			RestoreVolumes();
	}
	
	public virtual void SyncBeat()
	{
		if (mixer)
			mixer.SyncBeat();
	}
	
	public virtual void StopSyncing()
	{
		if (mixer)
			mixer.StopSyncing();
	}
}
