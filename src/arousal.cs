using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The flower's state: arousal per petal from touches, full arousal, climax, and failure when the
/// player avoids the flower.
/// </summary>
[Serializable]
public class arousal : MonoBehaviour
{
	public tunnelMan tunnelS;
	public delight delightS;
	public arousalMixer mixerS;
	public fadeFlower fadeS;
	public loadGarden loadS;
	public speakInterface speakS;
	public int numberOfPetals;
	public float touchRise = 0.1f;
	public float coldFall = 0.15f;
	public float fallSpeed = 0.05f;
	public float climaxRise = 0.025f;
	public float capBeforeStage = 0.95f;
	public float idealRate = 2f;
	public float hardRate = 8f;
	public float avoidTime = 20f;
	private float[] petalArousal;
	private List<float> touchTimes = new List<float>();
	private float clock;
	private float lastTouch;
	private float secondTime = 1f;
	private float climax;
	private int stage;
	private bool full;
	private bool failed;
	private bool paused;
	private uiScore scoreS;
	private uiBorder borderS;

	public virtual void Awake()
	{
		if (petalArousal == null)
			SetPetals(numberOfPetals);
	}

	public virtual void Start()
	{
		GameObject uiO = GameObject.Find("/__UI");
		if (uiO)
		{
			scoreS = uiO.GetComponent<uiScore>();
			borderS = uiO.GetComponent<uiBorder>();
		}
	}

	public virtual void SetPetals(int count)
	{
		numberOfPetals = count;
		petalArousal = new float[Mathf.Max(1, count)];
	}

	public virtual void Update()
	{
		if (paused)
			return;
		clock += Time.deltaTime;
		// Arousal and climax fall once the touches stop for two seconds.
		if (clock - lastTouch > 2f)
		{
			for (int i = 0; i < petalArousal.Length; i++)
				petalArousal[i] = Mathf.Max(0f, petalArousal[i] - fallSpeed * Time.deltaTime);
			climax = Mathf.Max(0f, climax - fallSpeed * Time.deltaTime);
		}
		float mean = GetArousal(-1);
		// Full needs every petal at 1; it ends only when the mean falls below 0.9.
		if (!full && mean >= 1f)
			Full(true);
		else if (full && mean < 0.9f)
			Full(false);
		if (speakS)
			speakS.ArousalIs(mean);
		if (clock > secondTime)
		{
			secondTime = clock + 1f;
			EverySecond(mean);
		}
	}

	private void EverySecond(float mean)
	{
		float[] state = GetArousalAndTouch();
		if (tunnelS)
		{
			tunnelS.ArousalIsNow(mean);
			for (int i = 0; i < petalArousal.Length; i++)
				tunnelS.Opening(new Vector3(i, full ? 1f : petalArousal[i], 0f));
			tunnelS.GetFlowerOpen();
			if (full && climax > 0f)
				tunnelS.ClimaxIs(climax);
		}
		if (full && delightS)
			delightS.ShowClimax(climax);
		if (mixerS)
			mixerS.BreathingVoice(state[2] + 2f);
		if (!failed && state[2] <= -2f)
		{
			// Avoiding the flower fails it once; the player may then skip to the garden.
			failed = true;
			if (scoreS)
			{
				scoreS.FailedRate();
				scoreS.AllowSkipToGarden(true);
			}
			if (delightS)
				delightS.LoseDelight();
		}
	}

	private void Full(bool on)
	{
		full = on;
		float readiness = delightS ? delightS.Arousal(on) : 0f;
		if (mixerS)
			mixerS.Arousal(on, readiness);
		if (tunnelS)
			tunnelS.Arousing(on);
		if (borderS)
			borderS.Arousal(on);
		if (!on)
		{
			climax = 0f;
			if (delightS)
				delightS.ShowClimax(0f);
		}
	}

	private void Climaxing()
	{
		if (tunnelS)
			tunnelS.Climaxing(true);
		if (delightS)
			delightS.Climax(true);
		if (mixerS)
			mixerS.Climax(true);
		if (fadeS)
			fadeS.Climax(true);
		if (borderS)
			borderS.Climax(true);
		enabled = false;
	}

	public virtual void TouchPetal(int petalID, bool cold)
	{
		if (paused || !enabled)
			return;
		// Very fast tapping counts half.
		float force = (Rate() >= hardRate) ? 0.5f : 1f;
		touchTimes.Add(clock);
		lastTouch = clock;
		int p = Mathf.Clamp(petalID, 0, petalArousal.Length - 1);
		float step = cold ? (-coldFall) : (touchRise * force);
		petalArousal[p] = Mathf.Clamp(petalArousal[p] + step, 0f, (stage < 1) ? capBeforeStage : 1f);
		if (!full)
			return;
		climax = Mathf.Clamp01(climax + (cold ? (-climaxRise) : (climaxRise * force)));
		if (delightS)
			delightS.ShowClimax(climax);
		if (tunnelS)
			tunnelS.ClimaxIs(climax);
		if (climax >= 1f)
			Climaxing();
	}

	private float Rate()
	{
		touchTimes.RemoveAll(t => t < clock - 2f);
		return touchTimes.Count / 2f;
	}

	public virtual float GetArousal(int petalID)
	{
		if (petalID >= 0)
			return petalArousal[Mathf.Min(petalID, petalArousal.Length - 1)];
		float sum = 0f;
		foreach (float a in petalArousal)
			sum += a;
		return sum / petalArousal.Length;
	}

	/// <summary>
	/// {arousal, touch intensity, balance}: balance is the touch rate over hardRate (1 or more is
	/// too hard) less up to 2 as the time without a touch nears avoidTime (-2 is avoiding).
	/// </summary>
	public virtual float[] GetArousalAndTouch()
	{
		float rate = Rate();
		float balance = rate / hardRate - 2f * Mathf.Clamp01((clock - lastTouch) / avoidTime);
		float intensity = Mathf.Clamp01(rate / idealRate) * ((balance >= 1f) ? 0.5f : 1f);
		return new float[] { GetArousal(-1), intensity, balance };
	}

	public virtual void StageIs(int thisStage)
	{
		stage = thisStage;
	}

	public virtual void PauseGame(bool on)
	{
		paused = on;
	}

	public virtual void SkipToGarden()
	{
		if (loadS)
			loadS.Go();
	}
}
