using System;
using UnityEngine;

/// <summary>
/// Starts the flower of the loaded level and then tells its story, one line every speakInterval
/// seconds.
/// </summary>
[Serializable]
public class story : MonoBehaviour
{
	public GameObject tunnelO;
	public TextAsset phrasesText;
	public float speakInterval = 8f;
	private string[] lines;
	private int lineID;
	private float speakTime;
	private speakInterface speakS;

	public virtual void Start()
	{
		int flowerID = Application.loadedLevel;
		float rate = Stored("rates", flowerID);
		float state = Stored("flowers", flowerID);
		int numberOfPetals = tunnelO.GetComponent<petals>().Data(flowerID);
		tunnelO.SetActive(true);
		tunnelO.GetComponent<initTunnel>().Go(flowerID);
		GameObject touchO = GameObject.Find("/Touching");
		touchO.GetComponent<arousal>().SetPetals(numberOfPetals);
		// The score display must be shown before delight looks up its fill.
		GameObject uiO = GameObject.Find("/__UI");
		if (uiO)
			uiO.GetComponent<uiVisibility>().InitFlowerUI();
		delight delightS = GameObject.Find("/_Score").GetComponent<delight>();
		delightS.Prefs(15, rate, state, numberOfPetals);
		delightS.DelightStart();
		tunnelO.GetComponent<shapeTunnel>().Difficulty(15);
		GameObject.Find("/Atmosphere").GetComponent<fadeFlower>().BeginFade();
		GameObject musicO = GameObject.Find("/Music");
		MixerInterface mixerS = musicO.GetComponent<MixerInterface>();
		mixerS.InitMusic(true);
		// The garden stopped the music clock on leaving; the flower's loop starts it from zero.
		mixerS.StartBaseTrack();
		musicO.GetComponent<arousalMixer>().enabled = true;
		GameObject.Find("/Time").GetComponent<musicTime>().enabled = true;
		speakS = GetComponent<speakInterface>();
		// Line ID of the phrases is this flower's story; its first field is a label.
		string[] all = phrasesText.text.Split('\n');
		lines = flowerID < all.Length ? all[flowerID].Trim().Split('§') : new string[0];
		lineID = 1;
		speakTime = Time.time + 2f;
	}

	public virtual void Update()
	{
		if (Time.time > speakTime && lineID < lines.Length)
		{
			speakS.SpeakPhrase(lines[lineID]);
			lineID++;
			speakTime = Time.time + speakInterval;
		}
	}

	/// <summary>
	/// The flower's entry of a saved list of 13 comma-separated values; 0 when none is saved.
	/// </summary>
	public virtual float Stored(string key, int flowerID)
	{
		return showScore.Parse(PlayerPrefs.GetString(key, string.Empty))[flowerID];
	}
}
