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
		inGarden = level == 13;
		if (!inGarden)
		{
			return;
		}
		GameObject gameObject = GameObject.Find("/Camera Base");
		if ((bool)gameObject)
		{
			cameraS = (cameraControl)gameObject.GetComponent(typeof(cameraControl));
		}
		else
		{
			Debug.Log("uiTapping did not find /Camera Base");
		}
		GameObject gameObject2 = GameObject.Find("/Buttons");
		if ((bool)gameObject2)
		{
			buttonS = (bigButton)gameObject2.GetComponent(typeof(bigButton));
		}
		else
		{
			Debug.Log("uiTapping did not find /Buttons");
		}
		GameObject gameObject3 = GameObject.Find("/Text");
		if ((bool)gameObject3)
		{
			introS = (introText)gameObject3.GetComponent(typeof(introText));
		}
		else
		{
			Debug.Log("uiTapping did not find /Text");
		}
		GameObject gameObject4 = GameObject.Find("/_Score");
		if ((bool)gameObject4)
		{
			scoreS = (showScore)gameObject4.GetComponent(typeof(showScore));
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
			Vector2 vector = default(Vector2);
			bool began = false;
			if (Input.touchCount == 1)
			{
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began)
				{
					vector = touch.position;
					began = true;
				}
			}
			else
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					Touch touch2 = Input.GetTouch(i);
					if (touch2.phase == TouchPhase.Began)
					{
						vector = touch2.position;
						began = true;
					}
				}
			}
			if (began)
				SelectFrame(new Vector3(vector.x, vector.y, 0f));
		}
		else if (Input.GetMouseButtonDown(0))
		{
			SelectFrame(Input.mousePosition);
		}
	}

	public virtual void SelectFrame(Vector3 screenPos)
	{
		RaycastHit hit = default(RaycastHit);
		if (Physics.Raycast(uiCam.ScreenPointToRay(screenPos), out hit, 3f, (int)uiMask))
		{
			ClickOn(hit.transform.name);
		}
	}

	public virtual void ClickOn(string buttonName)
	{
		bool paused = configS.IsPaused();
		string text = buttonName;
		switch (text)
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
		if (gardenState == 1 && (bool)introS)
		{
			introS.StartScore();
			gardenState++;
		}
		else if (gardenState == 2 && (bool)scoreS)
		{
			scoreS.ShowCurrent();
			gardenState++;
		}
		else if ((bool)buttonS)
		{
			buttonS.ButtonEnter();
		}
	}

	public virtual void SwitchTapped()
	{
		topView = topViewR.enabled;
		SetSwitchButtons();
		if ((bool)cameraS)
		{
			StartCoroutine(cameraS.SwitchView(topView));
		}
		if ((bool)buttonS)
		{
			buttonS.SwitchView(topView);
		}
		visibilityS.SwitchView(topView);
	}

	public virtual void MenuTapped()
	{
		if ((bool)buttonS)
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
		gardenState = 3;
	}

	public virtual void PauseGame(bool on)
	{
		gamePaused = on;
		if ((bool)visibilityS)
		{
			visibilityS.ShowPauseHideResume(!on);
		}
	}

	public virtual void SkipToGarden()
	{
		GameObject gameObject = GameObject.Find("/Touching");
		if ((bool)gameObject)
		{
			arousal arousal = (arousal)gameObject.GetComponent(typeof(arousal));
			if ((bool)arousal)
			{
				arousal.SkipToGarden();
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
