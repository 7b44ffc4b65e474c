/*
 * Tracks which garden frame is selected and turns a confirmed tap or button press into entering
 * that frame's flower. TouchButt picks the frame, and Open sets the highest frame that may be
 * picked. While the game is not paused, topViewOn is set and a valid frame is chosen, Update polls
 * taps and ButtonEnter accepts presses. EnterFlower then hands flowerID to the other components
 * and clears topViewOn, so no second entry follows.
 */
using System;
using UnityEngine;

[Serializable]
public class bigButton : MonoBehaviour
{
	public Transform tilterT;

	public cameraCloser closerS;

	public flowerLoader loaderS;

	public fadeGarden fadeS;

	public gardenExit exitS;

	public cameraControl cameraS;

	public showScore scoreS;

	public selector selectorS;

	public frameDomes domeS;

	public gardenMusic musicS;

	public Material framesMat;

	public Material burstMat;

	public Vector2[] frameTexPos;

	private bool topView;

	private bool topViewOn;

	private bool frameSelected;

	private int flowerID;

	private int lastUnlocked;

	private bool tapped;

	private bool gamePaused;

	public virtual void Start()
	{
		// Fills indices 1 to 12, row by row, with offsets on a 4 by 3 texture grid. Index 6, for
		// example, is column 1, row 1, giving (0.25, -0.3333). The array needs at least 13 slots,
		// and index 0 is left as assigned.
		int frameIndex = 1;
		for (float row = 0f; row < 3f; row += 1f)
		{
			for (float col = 0f; col < 4f; col += 1f)
			{
				frameTexPos[frameIndex] = new Vector2(0.25f * col, -0.3333f * row);
				frameIndex++;
			}
		}
	}

	public virtual void Update()
	{
		if (!gamePaused && topViewOn && frameSelected)
		{
			ScreenTouch();
		}
	}

	public virtual void SwitchView(bool top)
	{
		topView = top;
	}

	public virtual void ShowViewSwitch(bool on)
	{
		topView = true;
	}

	public virtual void ShowMenu(bool on)
	{
		topView = on;
	}

	public virtual void StartButt(bool on)
	{
		bool value = topView;
		if (value)
		{
			value = on;
		}
		topViewOn = value;
	}

	public virtual void GoButt()
	{
		topView = true;
	}

	public virtual void ScreenTouch()
	{
		// Taps count only while the tilter is pitched past 75 degrees. A touch takes precedence
		// over the mouse, and only a touch that has just begun or a fresh left click counts.
		if (tilterT.eulerAngles.x > 75f)
		{
			Vector3 touchPos = default(Vector3);
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				tapped = touch.phase == TouchPhase.Began;
				if (tapped)
				{
					touchPos = new Vector3(touch.position.x, touch.position.y, 0f);
				}
			}
			else
			{
				tapped = Input.GetMouseButtonDown(0);
				if (tapped)
				{
					touchPos = Input.mousePosition;
				}
			}
			if (tapped)
			{
				TouchWorld(touchPos);
			}
		}
	}

	public virtual void TouchWorld(Vector3 touchPos)
	{
		// Any collider within 300 units under the tap enters the selected flower; which object was
		// hit is not checked.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(touchPos), 300f))
		{
			EnterFlower();
		}
	}

	public virtual void ButtonEnter()
	{
		if (!gamePaused && topViewOn && frameSelected)
		{
			EnterFlower();
		}
	}

	public virtual void EnterFlower()
	{
		Debug.Log("bigButton EnterFlower " + flowerID + " oooooooooooooooooooOOOOOOOOOOOOOOOO");
		closerS.StartCloser(true);
		loaderS.SetFlowerID(flowerID);
		fadeS.FadeOut(true);
		musicS.GardenMusic(false, false);
		exitS.StartExit();
		cameraS.StopControl();
		scoreS.StopZoom();
		// Clearing topViewOn stops Update from polling taps, and makes ButtonEnter and
		// GetFrameSelected refuse until StartButt is called again with true.
		StartButt(false);
		GameObject uiO = GameObject.Find("/__UI");
		uiDisplay uiDisplay = default(uiDisplay);
		if (uiO)
		{
			uiDisplay = (uiDisplay)uiO.GetComponent(typeof(uiDisplay));
		}
		else
		{
			Debug.Log("bigButton could not find uiDisplay");
		}
		if (uiDisplay)
		{
			uiDisplay.EnterFlower();
		}
		GameObject inputO = GameObject.Find("/__UI/_input");
		cursor cursor = default(cursor);
		if (inputO)
		{
			cursor = (cursor)inputO.GetComponent(typeof(cursor));
		}
		else
		{
			Debug.Log("bigButton did not find cursor");
		}
		if (cursor)
		{
			cursor.ShowCursor(false);
		}
	}

	public virtual void Open(int thisUnlocked, float thisFactor)
	{
		lastUnlocked = thisUnlocked;
	}

	public virtual void TouchButt(int frameID, float thisFactor)
	{
		// A frame counts as selected only when its ID is between 1 and lastUnlocked; the selector,
		// domes and flowerID are updated for any ID.
		frameSelected = false;
		if (frameID > 0 && frameID <= lastUnlocked)
		{
			framesMat.mainTextureOffset = frameTexPos[frameID];
			burstMat.mainTextureOffset = frameTexPos[frameID];
			frameSelected = true;
		}
		selectorS.SelectFrame(frameID);
		// Domes get the negated frame ID, except -2, which passes unchanged: frame 3 opens dome
		// -3.
		int domeID = frameID;
		if (frameID != -2)
		{
			domeID = -frameID;
		}
		domeS.OpenDome(domeID, lastUnlocked);
		// A positive factor is truncated to a frame number, so 2.7 opens frame 2.
		if (!(thisFactor <= 0f))
		{
			domeS.OpenFrame((int)thisFactor);
		}
		flowerID = frameID;
	}

	public virtual void PauseGame(bool on)
	{
		gamePaused = on;
	}

	public virtual int GetFrameSelected()
	{
		return (!(topViewOn && frameSelected)) ? (-1) : flowerID;
	}
}
