/*
 * Keeps looping AudioSources in step with one shared sample clock and fades each toward a target
 * volume. Music stores per-track play flags and targets in arrays that are indexed like mTracks.
 * Each frame TrackFader ramps the volumes. Each FixedUpdate advances baseTime by a fixed step, and
 * eight times per loop SyncBeat pulls the playing tracks toward the clock. FadeOut marks tracks,
 * and after a delay a shrinking master multiplier silences them, then it destroys either this
 * object or the given interface object.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MusicMixer : MonoBehaviour
{
	public MusicGUI mGUI;
	public AudioClip[] mClips;
	public AudioSource[] mTracks;
	public bool[] playing;
	public float[] volumes;
	public int[] lengths;
	public bool[] fading;
	public AudioSource dummyTrack;
	private float fadeStep;
	private bool fadingOut;
	private float masterVolume;
	private bool baseStarted;
	private int baseTrackID;
	private bool gamePaused;
	public AudioSource baseTrack;
	private bool oldSystem;
	private GameObject fadingInterfaceO;
	private int oldBase;
	private int baseTime;
	private int baseLength;
	private int syncPart;
	private int syncTime;
	private bool syncing;
	private int timeStep;
	private float fadeFactor;
	private int syncPref;
	private int syncTimer;
	/// <summary>
	/// The clock loop is split into eight sync parts of 529200 samples. 4800 steps of 882 make
	/// exactly one loop, so the wrap to 0 loses no remainder.
	/// </summary>
	public MusicMixer()
	{
		fadeStep = 0.25f;
		masterVolume = 1f;
		oldSystem = true;
		baseLength = 4233600;
		syncPart = baseLength / 8;
		timeStep = 882;
		fadeFactor = 0.5f;
		syncPref = 1;
		syncTimer = 1;
	}
	public virtual void Awake()
	{
		// With no tracks assigned, one AudioSource is built per clip. Otherwise the assigned
		// sources are used and the state arrays are sized to match them.
		if (mTracks.Length <= 0)
			CreateTracks();
		else
		{
			oldSystem = false;
			CollectTracks();
		}
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		baseStarted = false;
	}
	public virtual void FixedUpdate()
	{
		if (syncing)
			BaseTimer();
	}
	public virtual void Update()
	{
		TrackFader();
	}
	public virtual void BaseTimer()
	{
		// For example, after 600 steps baseTime is 529200. Part 1 differs from syncTime 0, so the
		// playing tracks resync once.
		baseTime += timeStep;
		if (baseTime >= baseLength)
			baseTime = 0;
		int currentPart = baseTime / syncPart;
		if (currentPart != syncTime)
		{
			SyncBeat();
			syncTime = currentPart;
		}
	}
	public virtual void CreateTracks()
	{
		Debug.Log(" x x x x x x x x x x x x x CreateTracks for OLD music system ");
		int trackCount = mClips.Length;
		mTracks = new AudioSource[trackCount];
		playing = new bool[trackCount];
		volumes = new float[trackCount];
		lengths = new int[trackCount];
		fading = new bool[trackCount];
		int trackID = 0;
		foreach (AudioClip audioClip in mClips)
		{
			GameObject trackO = new GameObject("Music Track " + trackID);
			trackO.transform.parent = transform;
			AudioSource audioSource = (AudioSource)trackO.AddComponent(typeof(AudioSource));
			audioSource.clip = audioClip;
			audioSource.playOnAwake = false;
			audioSource.loop = true;
			audioSource.volume = 0;
			audioSource.bypassEffects = true;
			// Each volume starts at 0 and is driven by TrackFader. ignoreListenerVolume keeps the
			// tracks independent of AudioListener.volume.
			audioSource.ignoreListenerVolume = true;
			audioSource.priority = 0;
			mTracks[trackID] = audioSource;
			lengths[trackID] = audioClip.samples;
			// This is overwritten on each pass, so the base track ends up being the last clip.
			baseTrackID = trackID;
			trackID++;
		}
		baseTrack = mTracks[baseTrackID];
	}
	public virtual void SetTrack(int trackID, AudioSource trackAudio)
	{
		mTracks[trackID] = trackAudio;
	}
	public virtual void CollectTracks()
	{
		int trackCount = mTracks.Length;
		playing = new bool[trackCount];
		volumes = new float[trackCount];
		lengths = new int[trackCount];
		fading = new bool[trackCount];
		int trackID = 0;
		foreach (AudioSource audioSource in mTracks)
		{
			if (audioSource)
				lengths[trackID] = audioSource.clip.samples;
			trackID++;
		}
	}
	public virtual void Music(int mTrackID, bool mPlay, float mVolume, bool fade)
	{
		if (!baseStarted)
			StartBaseTrack();
		AudioSource audioSource = mTracks[mTrackID];
		if (audioSource)
		{
			if (mPlay)
			{
				if (!audioSource.isPlaying && audioSource.enabled)
				{
					audioSource.Play();
					// A fading track starts from silence, and TrackFader raises it to mVolume at
					// fadeStep per second.
					if (fade)
						audioSource.volume = 0;
					else
						audioSource.volume = mVolume;
				}
				SyncTrack(mTrackID);
			}
			// Stopping only clears the flag, and TrackFader then ramps the volume down instead of
			// stopping the source.
			playing[mTrackID] = mPlay;
			volumes[mTrackID] = mVolume;
		}
	}
	public virtual void SyncTrack(int mTrackID)
	{
		AudioSource audioSource = mTracks[mTrackID];
		audioSource.pitch = 1f;
		int clipTime = baseTime;
		int clipLength = lengths[mTrackID];
		// This wraps the clock into the clip's length. For example, baseTime 1000000 on a
		// 400000-sample clip gives 2 loops and a clipTime of 200000.
		if (clipLength < clipTime)
		{
			int loops = (int)Mathf.Floor((float)clipTime / clipLength);
			clipTime -= loops * clipLength;
		}
		// A near-silent track is set straight to the clock position, where the jump is not heard.
		if (!(audioSource.volume > 0.01f))
		{
			audioSource.timeSamples = clipTime;
			return;
		}
		// Drift is counted in whole timeSteps, truncated toward zero. Up to one step is ignored,
		// more than ten causes a jump, and in between pitch changes by 0.0022 per step. A track 5
		// steps ahead gets pitch 0.989.
		int drift = audioSource.timeSamples - clipTime;
		int driftSteps = drift / timeStep;
		if (Mathf.Abs(driftSteps) <= 1)
			return;
		if (Mathf.Abs(driftSteps) > 10)
			audioSource.timeSamples = clipTime;
		else
			audioSource.pitch = 1f - driftSteps * 0.0022f;
	}
	public virtual void HardSync(int mTrackID)
	{
		AudioSource audioSource = mTracks[mTrackID];
		audioSource.timeSamples = baseTime;
	}
	public virtual void TrackFader()
	{
		// At fadeStep 0.25, a full ramp from 0 to 1 takes four seconds.
		float volumeStep = fadeStep * Time.deltaTime;
		int trackID = 0;
		foreach (AudioSource audioSource in mTracks)
		{
			if (audioSource)
			{
				float volume = audioSource.volume;
				float targetVolume = volumes[trackID];
				// A playing source ramps toward its target, or toward 0 once its flag is cleared.
				// A stopped source with a positive target is restarted through Music with a
				// fade-in.
				if (audioSource.isPlaying)
				{
					if (playing[trackID])
					{
						if (volume != targetVolume)
							if (volume < targetVolume)
								audioSource.volume = Mathf.Clamp(volume + volumeStep, 0f, targetVolume);
							else
								audioSource.volume = Mathf.Clamp01(volume - volumeStep);
					}
					else if (volume > 0)
						audioSource.volume = Mathf.Clamp01(volume - volumeStep);
				}
				else if (targetVolume > 0)
					Music(trackID, true, targetVolume, true);
				// This is applied on top of the ramp every frame, so the factor compounds and the
				// marked volumes fall faster than masterVolume itself.
				if (fadingOut && fading[trackID])
					audioSource.volume = audioSource.volume * masterVolume;
			}
			// Counts every slot, empty ones too, so trackID stays aligned with mTracks.
			trackID++;
		}
		if (!fadingOut)
			return;
		// The fade ends when masterVolume reaches 0.1. With fadeFactor 0.5 it falls 0.125 per
		// second, which takes about 7.2 seconds from 1.
		if (!(masterVolume > 0.1f))
		{
			masterVolume = 0;
			fadingOut = false;
			StopFadingTracks();
			if (oldSystem)
				UnityEngine.Object.Destroy(gameObject);
			else
			{
				UnityEngine.Object.Destroy(fadingInterfaceO);
				// The refill waits one frame's duration, and by then the destroyed sources test as
				// null.
				StartCoroutine(AddDummies(Time.deltaTime));
			}
		}
		else
			masterVolume -= volumeStep * fadeFactor;
	}
	public virtual void StopFadingTracks()
	{
		// This silences and stops each track that FadeOut marked, clearing its mark and its target
		// so that TrackFader won't restart it.
		for (int i = 0; i < volumes.Length; i++)
			if (fading[i])
			{
				fading[i] = false;
				volumes[i] = 0;
				AudioSource audioSource = mTracks[i];
				if (audioSource)
				{
					audioSource.volume = 0;
					audioSource.Stop();
				}
			}
	}
	public virtual IEnumerator AddDummies(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		for (int i = 0; i < mTracks.Length; i++)
		{
			// Unity's null test is also true for destroyed sources. Those slots get the shared
			// dummyTrack with a target of 0, so later loops find a source that stays stopped.
			if (!mTracks[i])
			{
				mTracks[i] = dummyTrack;
				mTracks[i].Stop();
				volumes[i] = 0;
			}
		}
	}
	public virtual void StartBaseTrack()
	{
		// The clock restarts at 0, and the playing tracks sync once after a one-frame delay.
		baseTime = 0;
		syncing = true;
		baseStarted = true;
		StartCoroutine(SyncBeatNext(Time.deltaTime));
	}
	public virtual int MusicTime(int trackNum)
	{
		return mTracks[trackNum].timeSamples;
	}
	public virtual int MusicLength(int trackNum)
	{
		return lengths[trackNum];
	}
	public virtual void FadeOut(float delayTime, GameObject interfaceO, int exception, float thisFactor)
	{
		Debug.Log("MusicMixer FadeOut with exception " + exception + " and delay " + delayTime);
		// Every index except exception is marked. An exception outside the range marks all tracks.
		for (int i = 0; i < fading.Length; i++)
			fading[i] = i != exception;
		if (fadingInterfaceO && fadingInterfaceO != interfaceO)
			UnityEngine.Object.Destroy(fadingInterfaceO);
		fadingInterfaceO = interfaceO;
		interfaceO.name = interfaceO.name + (" of level " + Application.loadedLevel + " at " + Time.time);
		fadeFactor = thisFactor;
		// This cancels any pending fade, dummy refill or start-up sync before the new fade is
		// scheduled.
		StopAllCoroutines();
		StartCoroutine(StartFadingOut(delayTime));
	}
	public virtual IEnumerator StartFadingOut(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		masterVolume = 1f;
		fadingOut = true;
	}
	public virtual IEnumerator SyncBeatNext(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		SyncBeat();
	}
	public virtual void SyncBeat()
	{
		for (int i = 0; i < mTracks.Length; i++)
			if (playing[i])
				SyncTrack(i);
	}
	public virtual void StopSyncing()
	{
		syncing = false;
		baseTime = 0;
		Debug.Log(" ..... StopSyncing ..... " + Time.time);
	}
	public virtual int BaseTime()
	{
		return baseTime;
	}
	public virtual int BaseLength()
	{
		return baseLength;
	}
	public virtual void SetSyncPref(int thisPref, int thisTimer)
	{
		syncPref = thisPref;
		syncTimer = thisTimer;
	}
}
