/*
 * Turns gamepad button releases on either of two pads into clicks on named UI buttons through
 * uiS.ClickOn. Y always pauses. In level 13, X and A press Switch and Next. Elsewhere, B takes a
 * screenshot unless the stored platform is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class gamepad : MonoBehaviour
{
	public uiTapping uiS;
	bool inGarden;
	bool ouyaPlatform;
	public virtual void Start()
	{
		int platformID = PlayerPrefs.GetInt("platform");
		ouyaPlatform = platformID == 1;
	}
	
	public virtual void Update()
	{
		CheckButtonsForUI();
	}
	
	public virtual void OnLevelWasLoaded(int level)
	{
		// Only updated on level loads, so it holds its last value between loads.
		inGarden = (level == 13);
	}
	
	public virtual void CheckButtonsForUI()
	{
		if (Input.GetButtonUp("JoyY") || Input.GetButtonUp("Joy2Y"))
			uiS.ClickOn("Pause Button");
		if (inGarden)
		{
			if (Input.GetButtonUp("JoyX") || Input.GetButtonUp("Joy2X"))
				uiS.ClickOn("Switch Button");
			if (Input.GetButtonUp("JoyA") || Input.GetButtonUp("Joy2A"))
				uiS.ClickOn("Next Button");
		}
		else if (!ouyaPlatform)
			if (Input.GetButtonUp("JoyB") || Input.GetButtonUp("Joy2B"))
				uiS.ClickOn("Screenshot Button");
	}
}
