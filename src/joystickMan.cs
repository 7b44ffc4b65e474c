/*
 * Polls each configured stick every frame and turns it into a virtual touch. For an active stick,
 * JoyMove's position is mapped to screen pixels around the screen center. TouchList gathers the
 * active positions, with their stick indices, and passes them to the garden camera or to
 * touchBuds. It also tells the cursor to hide while any touch is active.
 */
using System;
using UnityEngine;

[Serializable]
public class joystickMan : MonoBehaviour
{
	public touchBuds touchS;
	public cameraControl gardenS;
	cursor cursorS;
	bool inGarden;
	public joystick[] joystickS;
	public bool[] joyOn;
	Vector3[] joyPos;
	Vector3[] joystickTouches;
	public int[] joystickIDs;
	int numberOfJoysticks;
	float screenMiddleX;
	float screenMiddleY;
	float screenMax;
	float activeLimit = 0.2f;
	
	public virtual void Awake()
	{
		joystickIDs = new int[10];
		joystickIDs = new int[]{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
	}
	
	public virtual void Start()
	{
		// True when a cameraControl is assigned; it decides whether touches go to the garden or to
		// touchS.
		inGarden = gardenS;
		numberOfJoysticks = joystickS.Length;
		joyOn = new bool[numberOfJoysticks];
		joyPos = new Vector3[numberOfJoysticks];
		screenMiddleX = Screen.width / 2f;
		screenMiddleY = Screen.height / 2f;
		// On 1920x1080 the middles are 960 and 540, so screenMax is 540 * 0.6 = 324 pixels from
		// the center.
		screenMax = Mathf.Min(screenMiddleX, screenMiddleY) * 0.6f;
		GameObject cursorO = GameObject.Find("/__UI/_input");
		if (cursorO)
			cursorS = (cursor)cursorO.GetComponent(typeof(cursor));
		else
			Debug.Log("joystickMan did not find cursor");
	}
	
	public virtual void Update()
	{
		CheckJoysticks();
		if (Application.isEditor)
			DevLimit();
	}
	
	public virtual void CheckJoysticks()
	{
		for (int joyID = 0; joyID < numberOfJoysticks; joyID++)
		{
			Vector3 axis;
			axis = new Vector3(Input.GetAxis("JoyHor" + joyID), 0, Input.GetAxis("JoyVer" + joyID));
			// The raw axis is scaled by 100000 before it is compared with activeLimit, so only a
			// tiny deflection counts as idle.
			bool joyAgain = ((axis * 100000).magnitude > activeLimit);
			if (joyAgain)
			{
				Vector3 reachAxis;
				reachAxis = joystickS[joyID].JoyMove(joyID, axis);
				if (inGarden)
					reachAxis = reachAxis.normalized;
				// Stored first, so the touch list that TouchGame packs carries this frame's position.
				joyPos[joyID] = ScreenAxis(reachAxis);
				joyPos[joyID] = TouchGame(reachAxis);
			}
			// On a state change the stick's object is shown or hidden and the list is rebuilt;
			// while a stick is held, TouchGame rebuilds the list each frame.
			if (joyAgain != joyOn[joyID])
			{
				joyOn[joyID] = joyAgain;
				joystickS[joyID].gameObject.SetActive(joyAgain);
				TouchList();
			}
		}
	}
	
	public virtual Vector3 TouchGame(Vector3 reachAxis)
	{
		TouchList();
		Vector3 newAxis = ScreenAxis(reachAxis);
		if (!inGarden && touchS)
			touchS.TouchTunnel(newAxis);
		return newAxis;
	}
	
	public virtual void TouchList()
	{
		int numberJoyOn = 0;
		foreach (bool on in joyOn)
		{
			if (on)
				numberJoyOn++;
		}
		if (numberJoyOn > 0)
		{
			joystickTouches = new Vector3[numberJoyOn];
			int whichTouch = 0;
			for (int i = 0; i < numberOfJoysticks; i++)
			{
				if (joyOn[i])
				{
					joystickTouches[whichTouch] = joyPos[i];
					// With sticks 0 and 2 on, the touches are joyPos[0] and joyPos[2] and
					// joystickIDs begins 0, 2; entries past the count keep their earlier values.
					joystickIDs[whichTouch] = i;
					whichTouch++;
				}
			}
		}
		else
			joystickTouches = new Vector3[0];
		if (inGarden)
			gardenS.JoystickTouches(joystickTouches, joyPos, joyOn);
		else if (touchS)
			touchS.JoystickTouches(joystickTouches, joyPos, joyOn);
		if (cursorS)
			cursorS.UsingJoystick(joystickTouches.Length > 0);
	}
	
	public virtual Vector3 ScreenAxis(Vector3 reachAxis)
	{
		Vector3 newAxis = Vector3.zero;
		newAxis.x = screenMiddleX + reachAxis.x * screenMax;
		newAxis.y = screenMiddleY + reachAxis.y * screenMax;
		return newAxis;
	}
	
	public virtual void DevLimit()
	{
		// Editor-only tuning: arrow keys change activeLimit in steps of 0.1 within 0.1 to 0.5.
		if (Input.GetKeyUp(KeyCode.LeftArrow))
			activeLimit = Mathf.Max(activeLimit - 0.1f, 0.1f);
		else if (Input.GetKeyUp(KeyCode.RightArrow))
			activeLimit = Mathf.Min(activeLimit + 0.1f, 0.5f);
	}
}
