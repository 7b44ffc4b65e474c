/*
 * Drives menu selection with a stick while the game is paused. It takes the strongest deflection
 * among pads 0 to 3 and moves a highlight across numbered buttons on a fixed grid. A taps the
 * mapped uiConfig button. currentButton 0 means no selection. PauseGame enables the component only
 * while paused. EnableButtons and Purchased set firstButton and lastButton, which limit the
 * buttons that can be reached.
 */
using System;
using UnityEngine;

[Serializable]
public class joystickSelect : MonoBehaviour
{
	public Renderer[] buttonR;
	public GameObject buyButtonO;
	public GameObject unlockButtonO;
	public GameObject quitButtonO;
	public GameObject resetButtonO;
	public GameObject rateButtonO;
	public GameObject gardenButtonO;
	public GameObject rezButtonO;
	uiConfig configS;
	int currentButton;
	bool pressing;
	/// <summary>
	/// Maps the highlighted index to the id passed to TapButton; indices 0 and 6 both give 0.
	/// </summary>
	int[] buttonCase = new int[]{ 0, 6, 1, 3, 2, 5, 0, 4, 8, 7 };
	int firstButton = 2;
	int lastButton = 7;
	bool inFlower;
	bool iosPlatform;
	public virtual void Start()
	{
		configS = (uiConfig)GetComponent(typeof(uiConfig));
		SelectNone();
	}
	
	public virtual void Update()
	{
		JoystickSelect();
		PressButton();
	}
	
	public virtual void OnLevelWasLoaded(int level)
	{
		inFlower = (level != 13);
		gardenButtonO.SetActive(inFlower);
	}
	
	public virtual void JoystickSelect()
	{
		Vector2 maxAxes;
		maxAxes = new Vector2(0, 0);
		Vector2 newAxes;
		newAxes = new Vector2(0, 0);
		for (int i = 0; i < 4; i++)
		{
			newAxes = new Vector2(Input.GetAxis("JoyHor" + i), Input.GetAxis("JoyVer" + i));
			// Keeps the largest stick magnitude; on a tie the earlier pad wins.
			if (!(newAxes.magnitude <= maxAxes.magnitude))
				maxAxes = newAxes;
		}
		Vector3 joyAxis = maxAxes * 100000;
		// A magnitude of exactly 0.5 counts as neither centered nor held.
		bool joyCenter = (joyAxis.magnitude < 0.5f);
		bool joyHold = (joyAxis.magnitude > 0.5f);
		maxAxes.Normalize();
		// After one step, pressing latches until the stick returns near center, so holding the
		// stick moves the highlight only once.
		if (pressing)
		{
			if (joyCenter)
				pressing = false;
		}
		else if (joyHold)
		{
			// The first push from no selection goes to firstButton, whatever the direction.
			if (currentButton == 0)
				currentButton = firstButton;
			else if (!(Mathf.Abs(joyAxis.x) <= Mathf.Abs(joyAxis.y)))
			{
				if (!(joyAxis.x >= 0))
				{
					if (currentButton == 1)
						currentButton = 2;
					else if (currentButton == 3)
						currentButton = 2;
					else if (currentButton == 5)
						currentButton = 4;
				}
				else if (currentButton == 1)
					currentButton = 3;
				else if (currentButton == 2 && inFlower)
					currentButton = 3;
				else if (currentButton == 4)
					currentButton = 5;
				else if (currentButton == 5 && lastButton >= 9)
					currentButton = 9;
				else if (currentButton == 7 && lastButton >= 8)
					currentButton = 8;
			}
			else if (!(joyAxis.y >= 0))
			{
				if (currentButton == 1)
					currentButton = 2;
				else if (currentButton == 2)
					currentButton = 4;
				else if (currentButton == 3)
					currentButton = 5;
				else if (currentButton == 5)
					currentButton = 7;
				else if (currentButton == 9 && lastButton >= 8)
					currentButton = 8;
			}
			else
			{
				if (currentButton == 2 && firstButton <= 1)
					currentButton = 1;
				else if (currentButton == 3 && firstButton <= 1)
					currentButton = 1;
				else if (currentButton == 4)
					currentButton = 2;
				else if (currentButton == 5 && inFlower)
					currentButton = 3;
				else if (currentButton == 6)
					currentButton = 4;
				else if (currentButton == 7)
					currentButton = 5;
				else if (currentButton == 8)
					currentButton = 9;
			}
			SelectCurrentButton();
			pressing = true;
		}
	}
	
	public virtual void SelectCurrentButton()
	{
		// buttonR[0] is never changed; the renderer at index k shows the highlight for button k.
		for (int button = 1; button < buttonR.Length; button++)
			buttonR[button].enabled = (currentButton == button);
	}
	
	public virtual void PressButton()
	{
		if (Input.GetButtonUp("JoyA") || Input.GetButtonUp("Joy2A"))
		{
			// A needs a selection; B taps button 4 only while the component is enabled.
			if (currentButton > 0)
				configS.TapButton(buttonCase[currentButton]);
		}
		else if (Input.GetButtonUp("JoyB") || Input.GetButtonUp("Joy2B"))
			if (enabled)
				configS.TapButton(4);
	}
	
	public virtual void PauseGame(bool gamePaused)
	{
		SelectNone();
		pressing = false;
		enabled = gamePaused;
	}
	
	public virtual void SelectNone()
	{
		currentButton = 0;
		SelectCurrentButton();
	}
	
	public virtual void EnableButtons(int platformID)
	{
		if (platformID == 1) // OUYA
			firstButton = 1;
		else if (platformID == 3) // Apple
			lastButton = 7;
		// In the editor lastButton is 9, which keeps unlock and reset visible and makes buttons 8
		// and 9 reachable.
		if (Application.isEditor)
			lastButton = 9;
		// When firstButton is above 1, button 1 cannot be reached, so the buy button is hidden.
		if (firstButton > 1)
			buyButtonO.SetActive(false);
		if (lastButton <= 7)
		{
			unlockButtonO.SetActive(false);
			resetButtonO.SetActive(false);
		}
		iosPlatform = (platformID == 3);
		quitButtonO.SetActive(!iosPlatform);
		rateButtonO.SetActive(iosPlatform);
		// The rez button is shown only for platforms 0 and 3.
		rezButtonO.SetActive((platformID == 0 || platformID == 3));
	}
	
	public virtual void Purchased(bool purchased)
	{
		if (purchased)
		{
			// A purchase takes button 1 out of navigation; otherwise it becomes reachable.
			firstButton = 2;
			buyButtonO.SetActive(false);
		}
		else
			firstButton = 1;
	}
}
