/*
 * Sets up platform-dependent behavior at startup from the stored platform id: tablet mode,
 * joystick buttons, purchase state and whether blur effects run. It keeps the purchase flag and
 * forwards changes to the joystick and to a score script that registers through GamePurchased. It
 * also remembers a full screen size, which the one-argument SetScreenResolution halves or replaces
 * when low resolution is asked for.
 */
using System;
using UnityEngine;

[Serializable]
public class uiSystem : MonoBehaviour
{
    public joystickSelect joystickS;

    public ouyaPurchase purchaseS;

    public uiScore uiScoreS;

    private bool purchased = true;

    private showScore scoreS;

    private int screenWidth;

    private int screenHeight;

    public virtual void Start()
    {
        bool tablet = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
        uiVisibility visS = (uiVisibility) GetComponent(typeof(uiVisibility));
        visS.OnTablet(tablet);
        int platformID = PlayerPrefs.GetInt("platform");
        joystickS.EnableButtons(platformID);
        visS.PlatformIs(platformID);
        // Platform 1 reads the stored purchase flag and requests a receipt when it is unset;
        // platform 4 counts as unpurchased; other platforms stay purchased.
        if (platformID == 1)
        {
            purchased = PlayerPrefs.GetInt("purchased", 0) > 0;
            if (!purchased)
            {
                purchaseS.GetReceipt(this);
            }

            Purchased(purchased);
        }
        else if (platformID == 4)
        {
            purchased = false;
        }

        // Effects run only on platform 2 at quality level 0.
        uiScoreS.EnableEffects(platformID == 2 && QualitySettings.GetQualityLevel() == 0);
    }

    public virtual void Purchased(bool gamePurchased)
    {
        purchased = gamePurchased;
        joystickS.Purchased(purchased);
        if (scoreS)
        {
            scoreS.GamePurchased(purchased);
        }
    }

    public virtual bool GamePurchased(showScore scoreScript)
    {
        // Registering here makes later Purchased calls reach this score script too.
        scoreS = scoreScript;
        return purchased;
    }

    public virtual void SetScreenResolution(bool lowRez, int thisWidth, int thisHeight)
    {
        screenWidth = thisWidth;
        screenHeight = thisHeight;
    }

    public virtual void SetScreenResolution(bool lowRez)
    {
        Resolution[] resolutions = Screen.resolutions;
        int width = screenWidth;
        int height = screenHeight;
        if (resolutions.Length > 0)
        {
            // With a resolution list, low resolution takes its first entry; without one, the
            // stored size is halved, e.g. 1920×1080 becomes 960×540.
            if (lowRez)
            {
                width = resolutions[0].width;
                height = resolutions[0].height;
            }
        }
        else if (lowRez)
        {
            width = (int) (width * 0.5f);
            height = (int) (height * 0.5f);
        }

        Screen.SetResolution(width, height, true);
        uiLayout layoutS = (uiLayout) this.gameObject.GetComponent(typeof(uiLayout));
        if (layoutS)
        {
            StartCoroutine(layoutS.Layout(Time.deltaTime * 5f));
            return;
        }

        Debug.Log("uiSystem did not find uiLayout");
    }

    public virtual void Update()
    {
        if (Application.isEditor && Input.GetKeyDown(KeyCode.Backspace))
        {
            // In the editor, Backspace clears every saved preference.
            PlayerPrefs.DeleteAll();
            Debug.Log("PlayerPrefs removed.");
        }
    }
}
