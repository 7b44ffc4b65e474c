/*
 * Shows and hides the UI buttons, score display and border, and passes most button states to
 * uiTapping so taps on hidden buttons do nothing. Awake starts with everything hidden. Each level
 * load resets the Next button, the skip button and the gardens menu. The platform ID set through
 * PlatformIs keeps the screenshot button off on two of the IDs.
 */
using System;
using UnityEngine;

[Serializable]
public class uiVisibility : MonoBehaviour
{
	public uiBorder borderS;

	public GameObject pauseButtonO;

	public Renderer pauseButtonR;

	public Renderer resumeButtonR;

	public uiReach reachS;

	public GameObject nextButtonO;

	public GameObject switchButtonO;

	public GameObject scoreDisplayO;

	public GameObject skipToGardenButtonO;

	public Renderer[] scoreDisplayR;

	private Material scoreDisplayM;

	public GameObject menuButtonO;

	public GameObject screenshotButtonO;

	private uiTapping tapS;

	private bool showUI;

	private bool onTablet;

	private bool pauseButtonVisible;

	private bool menuButtonVisible;

	private bool inGarden;

	private bool still;

	private int motion;

	private float motionTime;

	private float pauseTarget;

	private float pauseAlpha;

	private bool gardensMenuOn;

	private bool topView;

	private bool skipToGardenButtonVisible;

	private bool moreUnlocked;

	private bool scoreVisible;

	private bool webPlatform;

	private bool iosPlatform;

	private bool ouyaPlatform;

	private bool portraitMode = true;

	public virtual void Awake()
	{
		// sharedMaterial is used, so changing this texture offset affects every renderer that uses
		// that material.
		scoreDisplayM = scoreDisplayR[0].sharedMaterial;
		showUI = false;
		ScoreActive(showUI);
		if (!showUI)
		{
			HideBorder();
		}
		// tapS is fetched before the first calls that forward to it; ScoreActive and HideBorder
		// above do not use it.
		tapS = (uiTapping)GetComponent(typeof(uiTapping));
		InitVisibility();
		NextActive(showUI);
		SwitchActive(showUI);
		PauseActive(showUI);
		ShowSkipToGardenButton(showUI);
		gardensMenuOn = showUI;
		topView = true;
		ScreenshotActive(showUI);
	}

	public virtual void Update()
	{
	}

	public virtual void OnLevelWasLoaded(int level)
	{
		inGarden = level == 13;
		// Level 13 and level 1 hide the pause and screenshot buttons. Every other level hides the
		// view switch and resets the score texture offset.
		if (!inGarden && level != 1)
		{
			SwitchActive(false);
			scoreDisplayM.mainTextureOffset = Vector2.zero;
		}
		else
		{
			ShowPauseButton(false);
		}
		InitVisibility();
		gardensMenuOn = false;
		NextActive(false);
		AllowSkipToGarden(false);
	}

	public virtual void OrientationChanged(int ID)
	{
	}

	public virtual void InitFlowerUI()
	{
		ShowPauseButton(true);
		ScoreActive(true);
		scoreDisplayM.mainTextureOffset = Vector2.zero;
	}

	public virtual void OnTablet(bool on)
	{
		onTablet = on;
	}

	public virtual void PlatformIs(int platformID)
	{
		webPlatform = platformID == 4;
		iosPlatform = platformID == 3;
		ouyaPlatform = platformID == 1;
	}

	public virtual void InitVisibility()
	{
		if (tapS)
		{
			// Each call advances uiTapping's gardenState through NextButtonVisible, and top view
			// is set exactly when in the garden.
			tapS.NextButtonVisible(true);
			tapS.InTopView(inGarden);
		}
		// The reach display gets no dot positions and ten cleared flags.
		Vector3[] dotPos = new Vector3[0];
		bool[] dotOut = new bool[10];
		reachS.Data(Vector3.zero, 0f, false, dotPos, dotOut);
	}

	public virtual void ShowFakeNextButton(bool on)
	{
		// With its collider off, the Next button still shows, but uiTapping's raycast cannot hit
		// it.
		nextButtonO.collider.enabled = false;
		ShowNextButtonNow(on);
	}

	public virtual void ShowNextButton(bool on)
	{
		nextButtonO.collider.enabled = true;
		ShowNextButtonNow(on);
	}

	public virtual void ShowNextButtonNow(bool on)
	{
		NextActive(on);
		// Hiding the Next button also hides the score display.
		if (!on)
		{
			ScoreActive(false);
		}
	}

	public virtual void NextActive(bool on)
	{
		nextButtonO.SetActive(on);
	}

	public virtual void ShowViewSwitch(bool on)
	{
		SwitchActive(on);
	}

	public virtual void ShowPauseButton(bool on)
	{
		pauseButtonVisible = on;
		if (tapS)
		{
			tapS.PauseButtonVisible(pauseButtonVisible);
		}
		PauseActive(pauseButtonVisible);
		// The screenshot button hides along with pause; when shown, it appears only outside the
		// garden.
		bool screenshotOn = on;
		if (on)
		{
			screenshotOn = !inGarden;
		}
		ScreenshotActive(screenshotOn);
	}

	public virtual void SwitchActive(bool on)
	{
		switchButtonO.SetActive(on);
		tapS.SwitchButtonVisible(on);
		// menuButtonVisible tracks the switch here, but menuButtonO is left as it is.
		menuButtonVisible = on;
	}

	public virtual void ScoreActive(bool on)
	{
		scoreVisible = on;
		foreach (Renderer displayR in scoreDisplayR)
		{
			displayR.enabled = scoreVisible;
		}
		scoreDisplayO.SetActive(on);
	}

	public virtual void HideBorder()
	{
		borderS.DisplayDots(0);
	}

	public virtual void PauseActive(bool on)
	{
		pauseButtonO.SetActive(on);
		ShowPauseHideResume(on);
	}

	public virtual void ShowPauseHideResume(bool on)
	{
		pauseButtonR.enabled = on;
		resumeButtonR.enabled = !on;
	}

	public virtual void HideResume()
	{
		resumeButtonR.enabled = false;
	}

	public virtual void AllowSkipToGarden(bool on)
	{
		skipToGardenButtonVisible = on;
		ShowSkipToGardenButton(on);
	}

	public virtual void ShowSkipToGardenButton(bool on)
	{
		tapS.SkipToGardenButtonVisible(on);
		skipToGardenButtonO.SetActive(on);
	}

	public virtual void SkipToGarden()
	{
		ShowSkipToGardenButton(false);
	}

	public virtual void HideAllButtons()
	{
		ShowNextButton(false);
		ShowViewSwitch(false);
		ScoreActive(false);
		HideBorder();
		PauseActive(false);
		ShowSkipToGardenButton(false);
		reachS.StopGardenFocus();
		tapS.ResetFingers();
	}

	public virtual void HideAllButPause(bool on)
	{
		if (inGarden)
		{
			// In the garden, Next is hidden on pause in any view, but on resume it comes back only
			// in top view. The switch is toggled only once moreUnlocked is set.
			if (on || topView)
			{
				NextActive(!on);
			}
			if (moreUnlocked)
			{
				SwitchActive(!on);
			}
		}
		else
		{
			ScoreActive(!on);
			ScreenshotActive(!on);
		}
		if (skipToGardenButtonVisible)
		{
			ShowSkipToGardenButton(on);
		}
		ShowPauseHideResume(!on);
	}

	public virtual void SwitchView(bool thisView)
	{
		topView = thisView;
		ShowNextButton(topView);
	}

	public virtual void StartGardenFocus()
	{
		reachS.StartGardenFocus();
	}

	public virtual void MoreUnlocked(bool thisMoreUnlocked)
	{
		moreUnlocked = thisMoreUnlocked;
	}

	public virtual void ToggleScoreVisibility()
	{
		// Only the renderers flip; scoreDisplayO stays active or inactive as it was.
		scoreVisible = !scoreVisible;
		foreach (Renderer displayR in scoreDisplayR)
		{
			displayR.enabled = scoreVisible;
		}
	}

	public virtual void ScreenshotActiveInPortrait()
	{
		if (portraitMode)
		{
			ScreenshotActive(true);
		}
	}

	public virtual void ScreenshotActive(bool on)
	{
		// The button is shown only when requested and not on the web platform, and never while
		// ouyaPlatform is set. A request on the web platform therefore ends up hidden, and
		// uiTapping is told the final state.
		bool active = on;
		if (on)
		{
			active = !webPlatform;
		}
		if (ouyaPlatform)
		{
			active = false;
		}
		screenshotButtonO.SetActive(active);
		tapS.ScreenshotButtonVisible(active);
	}

	public virtual void EndParty()
	{
		tapS.InTopView(false);
	}

	public virtual void ShowGardensMenu(bool on)
	{
		gardensMenuOn = on;
		// The menu button is shown exactly while the gardens menu is closed.
		menuButtonVisible = !on;
		menuButtonO.SetActive(menuButtonVisible);
	}

	public virtual void ToggleGardensMenu(bool on)
	{
		ShowGardensMenu(on);
		tapS.InTopView(true);
	}

	public virtual void PauseButtonDisplay()
	{
		bool flag = false;
		if (onTablet)
		{
			still = Input.touchCount <= 0;
		}
		else
		{
			Vector2 mouseMove = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
			still = !(mouseMove.magnitude > 0f);
		}
		if (flag != still)
		{
			still = flag;
			motion = 0;
		}
	}
}
