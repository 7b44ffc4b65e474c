using System;
using UnityEngine;

[Serializable]
public class saveGame : MonoBehaviour
{
	/// <summary>
	/// 6 stores "text", 9 stores "lowrez" and applies it through uiSystem.
	/// </summary>
	public virtual void Prefs(int prefID, bool on)
	{
		int value = on ? 1 : 0;
		if (prefID == 6)
		{
			PlayerPrefs.SetInt("text", value);
		}
		else if (prefID == 9)
		{
			PlayerPrefs.SetInt("lowrez", value);
			GameObject uiO = GameObject.Find("/__UI");
			if (uiO)
			{
				uiO.GetComponent<uiSystem>().SetScreenResolution(on);
			}
		}
		PlayerPrefs.Save();
	}
}
