/*
 * Applies saved preferences at startup: the text setting, on unless stored as zero or below, goes
 * to speech and config, and platforms 0 and 3 switch low resolution off and keep the current
 * screen size.
 */
using System;
using UnityEngine;

[Serializable]
public class uiSave : MonoBehaviour
{
    public uiSpeak speakS;

    public uiConfig congifS;

    public uiSystem systemS;

    public virtual void Start()
    {
        bool textOn = false;
        if (PlayerPrefs.GetInt("text", 1) > 0)
        {
            textOn = true;
        }

        speakS.Init(textOn);
        congifS.ShowText(textOn);
        int platformID = PlayerPrefs.GetInt("platform");
        if (platformID == 0 || platformID == 3)
        {
            PlayerPrefs.SetInt("lowrez", 0);
            systemS.SetScreenResolution(false, Screen.currentResolution.width, Screen.currentResolution.height);
            congifS.ToggleResolution(false);
        }
    }
}
