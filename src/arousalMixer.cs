/*
 * Turns an arousal reading into volumes for a stack of layered tracks, played through a
 * MixerInterface on the same object. Once per second, ChangeVolume sets the layers below the
 * current step to full and the current layer to a partial level, then moves state by one step.
 * ArousalSound separately drives a warning track. The other calls switch fixed track IDs on and
 * off.
 */
using System;
using UnityEngine;

[System.Serializable]
public class arousalMixer : MonoBehaviour
{
	public arousal arousalS;
	private MixerInterface mixerS;
	private float[] steps;
	private int lastStep;
	private bool fadeStart;
	private float fadeTime;
	private float volumeTime;
	private float startVolume;
	private int state;
	private float volumeFactor;
	private float touches;
	private float currentStep;
	private float nextStep;
	private float arousal;
	private bool gamePaused;
	private bool arousalFull;
	private float arousalVolume;
	private bool arousalPlaying;
	private float rate;
	private bool climax;
	private bool voicePlaying;
	private int currentStage;
	private float warningTime;
	private bool climaxed;
	public int breathID;
	public int warningID;
	public int trillsID;
	public int harpID;
	public int firstID;
	public int themeID;
	public int drumsID;
	public bool oldSystem;
	/// <summary>
	/// These are the layer thresholds. state indexes this array, and layer firstID + i belongs to
	/// step i.
	/// </summary>
	public arousalMixer()
	{
		steps = new float[6]
		{
			0f,
			0.1f,
			0.3f,
			0.5f,
			0.7f,
			1f
		};
		breathID = 6;
		warningID = 10;
		trillsID = 7;
		harpID = 8;
		themeID = 5;
		drumsID = 9;
		oldSystem = true;
	}
	public virtual void Awake()
	{
		// The component starts disabled, so Start and Update wait until it is enabled.
		enabled = false;
	}
	public virtual void Start()
	{
		mixerS = (MixerInterface)GetComponent(typeof(MixerInterface));
		lastStep = steps.Length - 1;
		ChangeState(0);
	}
	public virtual void Update()
	{
		if (!gamePaused)
			ArousalMixer();
	}
	public virtual void ArousalMixer()
	{
		if (!(Time.time <= volumeTime))
		{
			ChangeVolume();
			volumeTime = Time.time + 1f;
		}
		if (!(Time.time <= warningTime))
		{
			ArousalSound();
			// Above 0.7 the interval shortens as arousal rises. Arousal 0.8 gives 1 - 0.8 × 0.8 =
			// 0.36 s.
			float interval = 1f;
			if (!(arousal <= 0.7f))
				interval = Mathf.Lerp(1f, 0.2f, arousal);
			warningTime = Time.time + interval;
		}
	}
	public virtual void ChangeState(int increment)
	{
		state = Mathf.Clamp(state + increment, 0, lastStep);
		currentStep = steps[state];
		nextStep = steps[Mathf.Min(state + 1, lastStep)];
		// This scales the gap between thresholds to the range 0 to 1, so state 2 gives 1/(0.5-0.3)
		// = 5. At the top step the gap is 0, and the 0.001 floor yields 1000.
		volumeFactor = 1f / Mathf.Max(0.001f, nextStep - currentStep);
		if (increment > 0)
			mixerS.PlayTrack(firstID + state, true, 0f);
	}
	public virtual void TouchBud()
	{
		touches++;
	}
	public virtual void ChangeVolume()
	{
		arousal = arousalS.GetArousal(-1);
		float arousalLevel = arousal;
		// Below 0.9, the reading shifts by 0.2 for each touch beyond two. Arousal 0.5 with no
		// touches gives 0.1, and with four touches gives 0.9.
		if (!(arousal >= 0.9f))
			arousalLevel = Mathf.Clamp(arousal + (touches - 2f) * 0.2f, 0f, 1f);
		touches = 0;
		for (int i = 0; i < steps.Length; i++)
		{
			if (i == 0)
				mixerS.SetVolume(firstID + i, 1f);
			else if (i < state)
				mixerS.SetVolume(firstID + i, 1f);
			else if (i > state)
				mixerS.SetVolume(firstID + i, 0f);
		}
		// For example, at state 2 with level 0.4 the volume is (0.4 - 0.3) × 5 = 0.5.
		if (state > 0)
		{
			mixerS.SetVolume(firstID + state, (arousalLevel - currentStep) * volumeFactor);
		}
		int increment = 1;
		// State moves up one step when the value reaches the next threshold, down one when it falls
		// below the current one, and holds in between; clamped to the step range.
		if (!(arousalLevel >= nextStep))
			increment = arousalLevel < currentStep ? -1 : 0;
		ChangeState(increment);
	}
	public virtual void Arousal(bool on, float climaxReadiness)
	{
		rate = Mathf.Floor(climaxReadiness);
		arousalFull = on;
		if (arousalFull)
		{
			mixerS.StopTrack(firstID);
			mixerS.PlayTrack(trillsID, true, 1f);
			mixerS.PlayTrack(drumsID, true, 1f);
		}
		else
		{
			mixerS.StopTrack(trillsID);
			// This is skipped when drums share firstID's slot, so the base layer isn't stopped.
			if (drumsID != firstID)
				mixerS.StopTrack(drumsID);
			if (!climax)
				mixerS.PlayTrack(firstID, true, 1f, false);
		}
	}
	public virtual void Climax(bool on)
	{
		climax = on;
		if (on)
		{
			mixerS.StopTrack(firstID + 1);
			// rate is climaxReadiness floored, so 2.7 gives 2 and a value of 0.66 here.
			mixerS.PlayTrack(harpID, true, rate * 0.33f);
			mixerS.StopTrack(trillsID);
			mixerS.StopTrack(drumsID);
			mixerS.PlayTrack(themeID, true, 1f);
			if (oldSystem)
			{
				mixerS.StopTrack(11);
				mixerS.StopTrack(12);
				mixerS.StopTrack(13);
			}
		}
	}
	public virtual void PauseGame(bool on)
	{
		if (!climaxed)
			gamePaused = on;
	}
	public virtual void ArousalSound()
	{
		// During full arousal or climax, the warning falls by 0.2 per call. Otherwise it rises
		// over arousal 0.8 to 1.0, or 0.9 to 1.0 after stage 0. Arousal 0.85 gives 0.25 at stage 0
		// and 0 at later stages.
		if (arousalFull || climax)
		{
			if (!(arousalVolume <= 0))
				arousalVolume = Mathf.Clamp01(arousalVolume - 0.2f);
		}
		else if (currentStage < 1)
			arousalVolume = Mathf.Clamp01(arousal - 0.8f) * 5f;
		else
			arousalVolume = Mathf.Clamp01(arousal - 0.9f) * 10f;
		if (!arousalPlaying)
		{
			mixerS.PlayTrack(warningID, true, 0f);
			arousalPlaying = true;
		}
		else
			mixerS.SetVolume(warningID, arousalVolume);
		// Once the warning has faded out after a climax, the component disables itself and
		// PauseGame stops changing gamePaused.
		if (climax && !(arousalVolume > 0))
		{
			climaxed = true;
			enabled = false;
		}
	}
	public virtual void AddStageTrack(int stageNum)
	{
		if (oldSystem)
			mixerS.PlayTrack(stageNum + 10, true, 1f);
		currentStage = stageNum;
	}
	public virtual void AddTrack(bool stageTransition)
	{
		if (!oldSystem)
		{
			mixerS.StopTrack(firstID);
			// This shifts the layer stack up one track ID, capped at 15. A stage transition starts
			// the five tracks from the new firstID and delays the next volume update by six
			// seconds.
			firstID = Mathf.Min(firstID + 1, 15);
			if (stageTransition)
			{
				for (int i = firstID; i < firstID + 5; i++)
					mixerS.PlayTrack(i, true, 1f);
				volumeTime += 6f;
			}
		}
	}
	public virtual void BreathingVoice(float headForce)
	{
		if (!gamePaused && currentStage > 0)
		{
			// For example, headForce 1 at arousal 0.5 gives 2 × 0.1 × 0.5 = 0.1.
			float voiceVolume = (3f - headForce) * 0.1f * arousal;
			if (!voicePlaying)
			{
				mixerS.PlayTrack(breathID, true, voiceVolume);
				voicePlaying = true;
			}
			else
				mixerS.SetVolume(breathID, voiceVolume);
		}
	}
}
