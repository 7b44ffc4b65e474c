/*
 * Reads taps each frame, raycasts them from uiCam against colliders in uiMask, and dispatches on
 * the hit object's name. Each button acts only while its visibility flag is set, and uiVisibility
 * sets those flags as it shows and hides the buttons. Menu buttons also need configS to report
 * paused. Next moves gardenState from the intro to the score to entering a flower, and in the
 * garden a two-finger lift toggles between top and side view. Scene references are looked up again
 * each time level 13 loads.
 */
using System;
using UnityEngine;

[Serializable]
public class uiTapping : MonoBehaviour
{
	public uiConfig configS;

	public screenshot screenShotS;

	public Camera uiCam;

	public LayerMask uiMask;

	public Renderer topViewR;

	public Renderer sideViewR;

	private cameraControl cameraS;

	private bigButton buttonS;

	private uiVisibility visibilityS;

	private introText introS;

	private showScore scoreS;

	private rateMe rateS;

	private bool pauseButtonVisible;

	private bool nextButtonVisible;

	private bool skipToGardenButtonVisible;

	private bool switchButtonVisible;

	private bool screenshotButtonVisible;

	private bool topView;

	private int gardenState;

	private bool gamePaused;

	private bool fingerSliding;

	private bool inGarden;

	/// <summary>
	/// Passed to AskToRate; it stays 4 until OrientationChanged reports another ID.
	/// </summary>
	private int orientationID = 4;

	public virtual void Start()
	{
		visibilityS = (uiVisibility)GetComponent(typeof(uiVisibility));
		rateS = (rateMe)GetComponent(typeof(rateMe));
	}

	public virtual void Update()
	{
		BeTouched();
		if (inGarden && !gamePaused && switchButtonVisible)
		{
			FingerSwitch();
		}
	}

	public virtual void OnLevelWasLoaded(int level)
	{
		// Outside level 13, the scene references and gardenState keep their earlier values.
		// Missing objects are only logged, so their fields keep whatever they held before.
		inGarden = level == 13;
		if (!inGarden)
		{
			return;
		}
		GameObject cameraBaseO = GameObject.Find("/Camera Base");
		if (cameraBaseO)
		{
			cameraS = (cameraControl)cameraBaseO.GetComponent(typeof(cameraControl));
		}
		else
		{
			Debug.Log("uiTapping did not find /Camera Base");
		}
		GameObject buttonsO = GameObject.Find("/Buttons");
		if (buttonsO)
		{
			buttonS = (bigButton)buttonsO.GetComponent(typeof(bigButton));
		}
		else
		{
			Debug.Log("uiTapping did not find /Buttons");
		}
		GameObject textO = GameObject.Find("/Text");
		if (textO)
		{
			introS = (introText)textO.GetComponent(typeof(introText));
		}
		else
		{
			Debug.Log("uiTapping did not find /Text");
		}
		GameObject scoreO = GameObject.Find("/_Score");
		if (scoreO)
		{
			scoreS = (showScore)scoreO.GetComponent(typeof(showScore));
		}
		else
		{
			Debug.Log("uiTapping did not find /_Score");
		}
		gardenState = 0;
	}

	public virtual void BeTouched()
	{
		if (Input.touchCount > 0)
		{
			Vector2 touchPos = default(Vector2);
			bool began = false;
			// With several touches, the last one that began this frame supplies the position. With
			// no touches at all, only a fresh left mouse press is used.
			if (Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began)
				{
					touchPos = touch.position;
					began = true;
				}
			}
			else
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					Touch touch = Input.GetTouch(i);
					if (touch.phase == TouchPhase.Began)
					{
						touchPos = touch.position;
						began = true;
					}
				}
			}
			if (began)
				SelectFrame(new Vector3(touchPos.x, touchPos.y, 0f));
		}
		else if (Input.GetMouseButtonDown(0))
		{
			SelectFrame(Input.mousePosition);
		}
	}

	public virtual void SelectFrame(Vector3 screenPos)
	{
		RaycastHit hit;
		// The ray is only 3 units long and is limited to uiMask, so only colliders in those layers
		// within that reach can be hit.
		if (Physics.Raycast(uiCam.ScreenPointToRay(screenPos), out hit, 3f, uiMask))
		{
			ClickOn(hit.transform.name);
		}
	}

	public virtual void ClickOn(string buttonName)
	{
		// Read once before the switch, and every menu-only button below needs it. Score Display
		// toggles regardless of any flag, and Menu Button does nothing.
		bool paused = configS.IsPaused();
		switch (buttonName)
		{
		case "Pause Button":
		{
			if (pauseButtonVisible)
			{
				configS.Go();
			}
			break;
		}
		case "Next Button":
		{
			if (nextButtonVisible)
			{
				NextTapped();
			}
			break;
		}
		case "Switch Button":
		{
			if (!gamePaused && switchButtonVisible)
			{
				SwitchTapped();
			}
			break;
		}
		case "Menu Button":
		{
			break;
		}
		case "Skip To Garden Button":
		{
			if (skipToGardenButtonVisible)
			{
				SkipToGarden();
			}
			break;
		}
		case "Score Display":
		{
			ToggleScoreVisibility();
			break;
		}
		case "Screenshot Button":
		{
			if (screenshotButtonVisible)
			{
				screenShotS.MakeScreenShot();
			}
			break;
		}
		case "Rate Button":
		{
			if (paused)
			{
				rateS.AskToRate(orientationID);
			}
			break;
		}
		case "Manual Button":
		{
			if (paused)
			{
				configS.TapButton(2);
			}
			break;
		}
		case "Reset Button":
		{
			if (paused)
			{
				configS.TapButton(8);
			}
			break;
		}
		case "Show Text Toggle":
		{
			if (paused)
			{
				configS.TapButton(1);
			}
			break;
		}
		case "To Garden Button":
		{
			if (paused)
			{
				configS.TapButton(3);
			}
			break;
		}
		case "Unlock Button":
		{
			if (paused)
			{
				configS.TapButton(7);
			}
			break;
		}
		case "Quit Button":
		{
			if (paused)
			{
				configS.TapButton(5);
			}
			break;
		}
		case "Resume Button":
		{
			if (paused)
			{
				configS.TapButton(4);
			}
			break;
		}
		case "Buy Button":
		{
			if (paused)
			{
				configS.TapButton(6);
			}
			break;
		}
		case "Low Rez Toggle":
		{
			if (paused)
			{
				configS.TapButton(9);
			}
			break;
		}
		}
	}

	public virtual void PauseButtonVisible(bool on)
	{
		pauseButtonVisible = on;
	}

	/// <summary>
	/// Each call advances gardenState, whether it shows or hides the button;
	/// uiVisibility.InitVisibility calls it with true.
	/// </summary>
	public virtual void NextButtonVisible(bool on)
	{
		nextButtonVisible = on;
		gardenState++;
	}

	public virtual void SkipToGardenButtonVisible(bool on)
	{
		skipToGardenButtonVisible = on;
	}

	public virtual void SwitchButtonVisible(bool on)
	{
		switchButtonVisible = on;
	}

	public virtual void ScreenshotButtonVisible(bool on)
	{
		screenshotButtonVisible = on;
	}

	public virtual void ScoreNext()
	{
		gardenState++;
	}

	public virtual void InTopView(bool on)
	{
		topView = on;
		SetSwitchButtons();
	}

	public virtual void NextTapped()
	{
		// At gardenState 1, Next starts the score intro, and at 2 it shows the current score, each
		// moving one step on. From 3, or when the needed object is missing, Next enters the
		// selected flower through bigButton.ButtonEnter.
		if (gardenState == 1 && introS)
		{
			introS.StartScore();
			gardenState++;
		}
		else if (gardenState == 2 && scoreS)
		{
			scoreS.ShowCurrent();
			gardenState++;
		}
		else if (buttonS)
		{
			buttonS.ButtonEnter();
		}
	}

	public virtual void SwitchTapped()
	{
		// topViewR is enabled only while side view is showing, so reading it gives the opposite of
		// the current view. From side view it yields true and switches to top view.
		topView = topViewR.enabled;
		SetSwitchButtons();
		if (cameraS)
		{
			// The camera's view change runs as a coroutine owned by this component, so it stops if
			// this object is disabled or destroyed.
			StartCoroutine(cameraS.SwitchView(topView));
		}
		if (buttonS)
		{
			buttonS.SwitchView(topView);
		}
		visibilityS.SwitchView(topView);
	}

	public virtual void MenuTapped()
	{
		if (buttonS)
		{
			buttonS.ShowMenu(true);
		}
	}

	public virtual void SetSwitchButtons()
	{
		sideViewR.enabled = topView;
		topViewR.enabled = !topView;
	}

	public virtual void SkipScore()
	{
		// Jumping to 3 makes the next Next tap enter the flower directly.
		gardenState = 3;
	}

	public virtual void PauseGame(bool on)
	{
		gamePaused = on;
		if (visibilityS)
		{
			visibilityS.ShowPauseHideResume(!on);
		}
	}

	public virtual void SkipToGarden()
	{
		GameObject touchingO = GameObject.Find("/Touching");
		if (touchingO)
		{
			arousal arousalS = (arousal)touchingO.GetComponent(typeof(arousal));
			if (arousalS)
			{
				arousalS.SkipToGarden();
			}
			visibilityS.SkipToGarden();
		}
	}

	public virtual void ToggleScoreVisibility()
	{
		visibilityS.ToggleScoreVisibility();
	}

	public virtual void FingerSwitch()
	{
		// Sliding starts when two or more fingers are down and ends when fewer than two remain. It
		// switches the view only if all fingers leave in the same frame. Lifting two fingers one
		// after another passes through a count of one, which ends sliding without a switch.
		if (fingerSliding)
		{
			if (Input.touchCount < 2)
			{
				if (Input.touchCount == 0)
				{
					SwitchTapped();
				}
				fingerSliding = false;
			}
		}
		else if (Input.touchCount > 1)
		{
			fingerSliding = true;
		}
	}

	public virtual void ResetFingers()
	{
		fingerSliding = false;
	}

	public virtual bool GetGamePaused()
	{
		return gamePaused;
	}

	public virtual void OrientationChanged(int oriID)
	{
		orientationID = oriID;
	}
}
