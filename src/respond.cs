using System;
using UnityEngine;

/// <summary>
/// Speaks a response phrase: phrases line 13, the field index is the kind (field 0 is the label).
/// </summary>
[Serializable]
public class respond : MonoBehaviour
{
	public speakInterface speakS;
	public TextAsset phrasesText;

	public virtual void Data(int kind)
	{
		if (!phrasesText || !speakS)
			return;
		string[] lines = phrasesText.text.Split('\n');
		if (lines.Length <= 13)
			return;
		string[] fields = lines[13].Trim().Split('§');
		if (kind > 0 && kind < fields.Length)
			speakS.SpeakPhrase(fields[kind]);
	}
}
