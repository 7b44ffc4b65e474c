using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps looping music layers locked to a shared sample clock so layers started at different
/// moments stay in time, and fades them toward per-track target volumes.
/// </summary>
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
	/// baseLength is in samples and syncPart is one eighth of it: 4233600 / 8 = 529200, so SyncBeat
	/// runs eight times per base loop.
	/// </summary>
	public MusicMixer()
	{
		fadeStep = 0.25f;
		masterVolume = 1f;
		// Stays true only when no tracks were assigned in the inspector and CreateTracks builds
		// them from clips.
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
		if (mTracks.Length <= 0)
			CreateTracks();
		else
		{
			oldSystem = false;
			CollectTracks();
		}
		// The mixer survives scene loads so music carries on across levels.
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
	/// <summary>
	/// Advances the shared clock by timeStep each fixed step and wraps at baseLength; crossing into
	/// a new eighth of the loop triggers a resync of every playing track.
	/// </summary>
	public virtual void BaseTimer()
	{
		baseTime += timeStep;
		if (baseTime >= baseLength)
			baseTime = 0;
		int num = baseTime / syncPart;
		if (num != syncTime)
		{
			SyncBeat();
			syncTime = num;
		}
	}
	public virtual void CreateTracks()
	{
		Debug.Log(" x x x x x x x x x x x x x CreateTracks for OLD music system ");
		int num = mClips.Length;
		mTracks = new AudioSource[num];
		playing = new bool[num];
		volumes = new float[num];
		lengths = new int[num];
		fading = new bool[num];
		int num2 = 0;
		AudioClip[] array = mClips;
		int i = 0;
		for (int num5 = ((System.Array)array).Length; i < num5; i++)
		{
			AudioClip audioClip = array[i];
			GameObject gameObject = new GameObject("Music Track " + num2);
			gameObject.transform.parent = transform;
			AudioSource audioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
			audioSource.clip = audioClip;
			audioSource.playOnAwake = false;
			audioSource.loop = true;
			audioSource.volume = 0;
			audioSource.bypassEffects = true;
			audioSource.ignoreListenerVolume = true;
			audioSource.priority = 0;
			mTracks[num2] = audioSource;
			lengths[num2] = audioClip.samples;
			// After the loop this holds the last index, so the final clip becomes the base track.
			baseTrackID = num2;
			num2++;
		}
		baseTrack = mTracks[baseTrackID];
	}
	public virtual void SetTrack(int trackID, AudioSource trackAudio)
	{
		mTracks[trackID] = trackAudio;
	}
	public virtual void CollectTracks()
	{
		int num = mTracks.Length;
		playing = new bool[num];
		volumes = new float[num];
		lengths = new int[num];
		fading = new bool[num];
		int num2 = 0;
		int i = 0;
		AudioSource[] array = mTracks;
		int num3 = ((System.Array)array).Length;
		while (i < num3)
		{
			AudioSource audioSource = array[i];
			// Empty slots keep length 0; SyncTrack on such a slot would divide by zero in the wrap
			// step.
			if (audioSource)
				lengths[num2] = audioSource.clip.samples;
			num2++;
			i++;
		}
	}
	public virtual void Music(int mTrackID, bool mPlay, float mVolume, bool fade)
	{
		if (!baseStarted)
			StartBaseTrack();
		AudioSource audioSource = mTracks[mTrackID];
		if ((bool)audioSource)
		{
			if (mPlay)
			{
				// A track already playing keeps its current volume and is only re-aligned, so
				// repeated calls don't restart or jump it.
				if (!audioSource.isPlaying && audioSource.enabled)
				{
					audioSource.Play();
					if (fade)
						audioSource.volume = 0;
					else
						audioSource.volume = mVolume;
				}
				SyncTrack(mTrackID);
			}
			playing[mTrackID] = mPlay;
			volumes[mTrackID] = mVolume;
		}
	}
	/// <summary>
	/// Small drift of one timeStep or less is ignored, moderate drift is corrected by bending
	/// pitch, and large drift (over 10 steps) or a silent track is snapped directly to the clock.
	/// </summary>
	public virtual void SyncTrack(int mTrackID)
	{
		AudioSource audioSource = mTracks[mTrackID];
		audioSource.pitch = 1f;
		int num = baseTime;
		int num2 = lengths[mTrackID];
		// Wraps the base position into this clip's length, e.g. base 1000000 on a 400000-sample
		// clip gives 1000000 - 2*400000 = 200000.
		if (num2 < num)
		{
			int num3 = (int)Mathf.Floor((float)num / num2);
			num -= num3 * num2;
		}
		// A near-silent track can jump without an audible click, so it is repositioned exactly.
		if (!(audioSource.volume > 0.01f))
		{
			audioSource.timeSamples = num;
			return;
		}
		int num4 = audioSource.timeSamples - num;
		int num5 = num4 / timeStep;
		if (Mathf.Abs(num5) <= 1)
			return;
		if (Mathf.Abs(num5) > 10)
			audioSource.timeSamples = num;
		else
			audioSource.pitch = 1f - num5 * 0.0022f;
	}
	public virtual void HardSync(int mTrackID)
	{
		AudioSource audioSource = mTracks[mTrackID];
		int num = baseTime;
		audioSource.timeSamples = num;
	}
	public virtual void TrackFader()
	{
		// Volume changes per frame are scaled by frame time, so a full 0 to 1 fade takes 1 / 0.25
		// = 4 seconds.
		float num = fadeStep * Time.deltaTime;
		int num2 = 0;
		int i = 0;
		AudioSource[] array = mTracks;
		int num3 = ((System.Array)array).Length;
		while (i < num3)
		{
			AudioSource audioSource = array[i];
			if ((bool)audioSource)
			{
				float volume = audioSource.volume;
				float volume2 = volumes[num2];
				if (audioSource.isPlaying)
				{
					if (playing[num2])
					{
						if (volume != volume2)
							if (volume < volume2)
								audioSource.volume = Mathf.Clamp(volume + num, 0f, volume2);
							else
								audioSource.volume = Mathf.Clamp01(volume - num);
					}
					else if (volume > 0)
						audioSource.volume = Mathf.Clamp01(volume - num);
				}
				else if (volume2 > 0)
					Music(num2, true, volume2, true);
				// Applied after the per-track fade, so tracks marked as fading are scaled down by
				// the falling master volume every frame.
				if (fadingOut && fading[num2])
					audioSource.volume = audioSource.volume * masterVolume;
			}
			// Counts every slot, empty ones too, so num2 stays aligned with mTracks.
			num2++;
			i++;
		}
		if (!fadingOut)
			return;
		// Below 0.1 the fade is finished: tracks marked as fading are stopped and the object, or
		// the interface object passed to FadeOut, is destroyed.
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
				// Waits one frame so destroyed sources read as missing before their slots are
				// filled with the dummy.
				StartCoroutine(AddDummies(Time.deltaTime));
			}
		}
		else
			masterVolume -= num * fadeFactor;
	}
	public virtual void StopFadingTracks()
	{
		for (int i = 0; i < volumes.Length; i++)
			if (fading[i])
			{
				fading[i] = false;
				volumes[i] = 0;
				AudioSource audioSource = mTracks[i];
				if ((bool)audioSource)
				{
					audioSource.volume = 0;
					audioSource.Stop();
				}
			}
	}
	/// <summary>
	/// Fills slots whose sources were destroyed with dummyTrack so later loops over mTracks don't
	/// hit missing sources.
	/// </summary>
	public virtual IEnumerator AddDummies(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		for (int i = 0; i < mTracks.Length; i++)
		{
			AudioSource audioSource = mTracks[i];
			if (!audioSource)
			{
				mTracks[i] = dummyTrack;
				mTracks[i].Stop();
				volumes[i] = 0;
			}
		}
		yield break;
	}
	public virtual void StartBaseTrack()
	{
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
		for (int i = 0; i < fading.Length; i++)
			fading[i] = i != exception;
		if ((bool)fadingInterfaceO && fadingInterfaceO != interfaceO)
			UnityEngine.Object.Destroy(fadingInterfaceO);
		fadingInterfaceO = interfaceO;
		interfaceO.name = interfaceO.name + (" of level " + Application.loadedLevel + " at " + Time.time);
		fadeFactor = thisFactor;
		// Cancels any pending fade-out or sync coroutine so only the newest fade timing applies.
		StopAllCoroutines();
		StartCoroutine(StartFadingOut(delayTime));
	}
	public virtual IEnumerator StartFadingOut(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		masterVolume = 1f;
		fadingOut = true;
		yield break;
	}
	public virtual IEnumerator SyncBeatNext(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		SyncBeat();
		yield break;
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
