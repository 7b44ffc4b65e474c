using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The flower's voice: queues phrases and hands them one at a time to the UI text (uiSpeak), the
/// next when it reports DoneSpeaking or, should it stay silent, after maxSpeakTime.
/// </summary>
[Serializable]
public class speakInterface : MonoBehaviour
{
	public string foreplayDoneLine;
	public float maxSpeakTime = 6f;
	private uiSpeak speakS;
	private List<string> queue = new List<string>();
	private bool speaking;
	private float doneTime;

	public virtual void Start()
	{
		FindSpeak();
	}

	public virtual void Update()
	{
		if (speaking && Time.time > doneTime)
			DoneSpeaking();
	}

	public virtual void FindSpeak()
	{
		GameObject textO = GameObject.Find("/__UI/Text");
		if (textO)
			speakS = textO.GetComponent<uiSpeak>();
		else
			Debug.Log("speakInterface did not find /__UI/Text");
	}

	public virtual void SpeakPhrase(string phrase)
	{
		if (string.IsNullOrEmpty(phrase))
			return;
		queue.Add(phrase);
		if (!speaking)
			SpeakNext();
	}

	public virtual void SpeakNext()
	{
		if (queue.Count == 0)
			return;
		if (!speakS)
			FindSpeak();
		string phrase = queue[0];
		queue.RemoveAt(0);
		speaking = true;
		doneTime = Time.time + maxSpeakTime;
		Debug.Log("speak: " + phrase);
		if (speakS)
			speakS.SpeakText(phrase, this);
	}

	public virtual void DoneSpeaking()
	{
		speaking = false;
		SpeakNext();
	}

	public virtual void ForePlayDone()
	{
		SpeakPhrase(foreplayDoneLine);
	}

	public virtual void FadeUI(float thisAlpha)
	{
		if (speakS)
			speakS.FadeUI(thisAlpha);
	}

	public virtual void ArousalIs(float thisArousal)
	{
		if (speakS)
			speakS.ArousalIs(thisArousal);
	}
}
