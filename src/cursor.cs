/*
 * Shows or hides the system cursor, checking about every 0.31 seconds instead of every frame. The
 * cursor appears when the mouse moves with the button up and hides when it moves with the button
 * held. It is forced hidden while UsingJoystick(true) is in effect.
 */
using System;
using UnityEngine;

[Serializable]
public class cursor : MonoBehaviour
{
	bool cursorVisible;
	Vector3 mousePos;
	float cursorTime;
	bool usingJoystick;
	
	public virtual void Start()
	{
		ShowCursor(false);
	}
	
	public virtual void Update()
	{
		if (Time.time > cursorTime)
		{
			CursorVisibility();
			cursorTime = Time.time + 0.31f;
		}
	}
	
	public virtual void CursorVisibility()
	{
		Vector3 newPosition = Input.mousePosition;
		bool touching = Input.GetMouseButton(0);
		// Only a position change since the last check can switch visibility; a still mouse keeps
		// the current state.
		if (mousePos != newPosition)
		{
			mousePos = newPosition;
			if (touching && cursorVisible)
			{
				cursorVisible = false;
				Screen.showCursor = false;
			}
			else if (!touching && !cursorVisible)
			{
				cursorVisible = true;
				Screen.showCursor = true;
			}
		}
		// Checked after the mouse logic, so an active joystick overrides it.
		if (usingJoystick && cursorVisible)
		{
			cursorVisible = false;
			Screen.showCursor = false;
		}
	}
	
	public virtual void UsingJoystick(bool usingStick)
	{
		usingJoystick = usingStick;
	}
	
	public virtual void ShowCursor(bool on)
	{
		cursorVisible = on;
		Screen.showCursor = on;
	}
}
