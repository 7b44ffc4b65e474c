/*
 * Draws a debug overlay of every mixer track. It is off from Awake until GeneralMessage enables
 * it. Each OnGUI call draws a row per track with a play toggle, volume and position sliders, the
 * clip name and the track's sample offset from the base track. Changing the toggle or the
 * target-volume slider calls mixer.Music.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicGUI : MonoBehaviour
{
	public MusicMixer mixer;
	Color onColor;
	Color offColor;
	Color okColor;
	public MusicGUI()
	{
		onColor = new Color(0, 0.5f, 1, 1);
		offColor = new Color(0.5f, 0, 0, 1);
		okColor = new Color(0, 0.5f, 0, 1);
	}
	
	public virtual void Awake()
	{
		enabled = false;
	}
	
	public virtual void OnGUI()
	{
		ShowTracks();
	}
	
	public virtual void GeneralMessage()
	{
		enabled = true;
	}
	
	public virtual void ShowTracks()
	{
		int playNum = 0;
		int yLine = 0;
		int line = 0;
		// Under 20 tracks there is one column; under 100 the rows split into two columns at the
		// half; otherwise they split into three at the thirds, with each new column 560 pixels
		// further right.
		int maxX = mixer.mTracks.Length / 2;
		int maxX1 = mixer.mTracks.Length / 3;
		int maxX2 = mixer.mTracks.Length / 3 * 2;
		int baseTime = mixer.BaseTime();
		int baseLength = mixer.BaseLength();
		GUI.HorizontalSlider(new Rect(10, 250, 1000, 20), baseTime, 0, baseLength);
		foreach (AudioSource source in mixer.mTracks)
		{
			if (source)
			{
				GUI.color = onColor;
				// A row is blue only while its source plays and its mixer volume is above zero;
				// otherwise it is red.
				if (!source.isPlaying || !(mixer.volumes[playNum] > 0))
					GUI.color = offColor;
				AudioClip clip = source.clip;
				GUI.Label(new Rect(yLine + 5, line * 20, 25, 20), "|" + playNum);
				bool isPlaying = GUI.Toggle(new Rect(yLine + 30, line * 20, 20, 20), source.isPlaying, string.Empty);
				if (isPlaying != source.isPlaying)
				{
					// Unchecking fades the track to 0, and checking fades it up to 1.
					float volA = 0;
					if (isPlaying)
						volA = 1;
					mixer.Music(playNum, isPlaying, volA, true);
				}
				// The return value is discarded, so this slider only shows source.volume.
				GUI.HorizontalSlider(new Rect(yLine + 60, line * 20 + 6, 50, 20), source.volume, 0, 1);
				GUI.HorizontalSlider(new Rect(yLine + 120, line * 20 + 6, 150, 20), source.timeSamples, 0, clip.samples);
				float volB = mixer.volumes[playNum];
				float volC = GUI.HorizontalSlider(new Rect(yLine + 280, line * 20 + 6, 50, 20), volB, 0, 1);
				if (volC != volB)
					mixer.Music(playNum, true, volC, true);
				GUI.Label(new Rect(yLine + 340, line * 20, 100, 20), clip.name);
				// Wraps the base position into this clip's length. With baseTime 250000 and a
				// 100000-sample clip, span is 2 and lengthDelay becomes 50000. A clip longer than
				// baseTime leaves it unchanged.
				int lengthDelay = baseTime;
				int floatLength = clip.samples;
				if (floatLength < lengthDelay)
				{
					int span = (int)Mathf.Floor((float)lengthDelay / floatLength);
					lengthDelay -= span * floatLength;
				}
				int timeDelay = source.timeSamples - lengthDelay;
				// Integer division makes timeBeat 0 for any timeDelay from -881 to 881, which
				// turns the label green.
				int timeBeat = timeDelay / 882;
				if (timeBeat == 0)
					GUI.color = okColor;
				GUI.Label(new Rect(yLine + 450, line * 20, 150, 20), timeBeat + "_" + timeDelay + "<");
				playNum++;
				line++;
				if (mixer.mTracks.Length < 20)
				{
					continue;
				}
				if (mixer.mTracks.Length < 100)
				{
					if (playNum == maxX)
					{
						line = 0;
						yLine = 560;
					}
				}
				else
				{
					if (playNum == maxX1)
					{
						line = 0;
						yLine = 560;
					}
					if (playNum == maxX2)
					{
						line = 0;
						yLine = 1120;
					}
				}
			}
			else
				playNum++;
		}
	}
}
