using System;
using UnityEngine;

[Serializable]
public class introText : MonoBehaviour
{
	public TextAsset phrasesText;
	private int rate;
	private uiSpeak speakS;
	private showScore scoreS;

	public virtual void Start()
	{
		GameObject textO = GameObject.Find("/__UI/Text");
		if (textO)
		{
			speakS = (uiSpeak)textO.GetComponent(typeof(uiSpeak));
		}
		GameObject scoreO = GameObject.Find("/_Score");
		if (scoreO)
		{
			scoreS = (showScore)scoreO.GetComponent(typeof(showScore));
		}
	}

	public virtual void SetRate(int thisRate)
	{
		rate = thisRate;
	}

	public virtual void StartScore()
	{
		// Without a new score there is nothing to say or rate.
		if (!scoreS.GetNewScore())
		{
			return;
		}
		// Line 0 holds the score words by rate after its label.
		string[] words = phrasesText.text.Split('\n')[0].Trim().Split('§');
		string phrase = words[Mathf.Clamp(rate + 1, 1, words.Length - 1)];
		Debug.Log("introText rate " + rate + ": " + phrase);
		if (speakS)
		{
			speakS.SpeakTextImmediately(phrase);
		}
		scoreS.StartRating();
	}
}
