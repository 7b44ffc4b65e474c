/*
 * Drives the camera rig's scripted moves. turnerT holds yaw and height, tilterT holds pitch and
 * offset, and the main camera's orthographic size sets the zoom. TurnToCurrent sets currentAngle
 * at 30 degrees per flower, and the zoom, reset and flower-turn calls work from it. Update runs
 * the slide to top-down started by ToTopView and the slow spin started by EndParty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class cameraMotion : MonoBehaviour
{
	public Transform turnerT;
	public Transform tilterT;
	private cameraControl camControlS;
	private Camera myCam;
	private float currentAngle;
	private Vector3 currentAngleV;
	private Vector3 topVector;
	private Vector3 midVector;
	private bool sliding;
	private Quaternion slideRotation;
	private Quaternion targetRotation;
	private float closeCamSize;
	private bool partyTurning;
	
	public cameraMotion()
	{
		topVector = new Vector3(0, 8, 9.2f);
		midVector = new Vector3(0, 8, 0);
		closeCamSize = 5.5f;
	}
	
	public virtual void Start()
	{
		this.myCam = Camera.main;
		this.camControlS = (cameraControl) GetComponent(typeof(cameraControl));
	}
	
	public virtual void Update()
	{
		if (sliding)
		{
			SlideToTopView();
		}
		if (partyTurning)
		{
			// Adds 10 × deltaTime degrees each frame, about 10 degrees a second.
			float turnY = Mathf.LerpAngle(turnerT.localEulerAngles.y, turnerT.localEulerAngles.y + 10, Time.deltaTime);
			Vector3 turnerAngles = turnerT.localEulerAngles;
			turnerAngles.y = turnY;
			turnerT.localEulerAngles = turnerAngles;
		}
	}
	
	public virtual void TurnToCurrent(int flowerID)
	{
		// Flower 1 faces 0 degrees and flower 4 faces 90.
		this.currentAngle = (flowerID - 1) * 30f;
		this.currentAngleV = new Vector3(0, currentAngle, 0);
		this.turnerT.localRotation = Quaternion.Euler(currentAngleV);
	}
	
	/// <summary>
	/// factor 0 gives top-down at size 10 and factor 1 gives level at size 20, with yaw turned 180
	/// degrees from the current flower.
	/// </summary>
	public virtual void ZoomAndTilt(float factor)
	{
		this.turnerT.localRotation = Quaternion.Euler(new Vector3(0, currentAngle + 180, 0));
		this.myCam.orthographicSize = Mathf.Lerp(10, 20f, factor);
		this.tilterT.localRotation = Quaternion.Euler(new Vector3(Mathf.Lerp(90, 0, factor), 0, 0));
	}
	
	public virtual void RiseWithColumn(float posY, float growth)
	{
		this.myCam.orthographicSize = closeCamSize;
		this.myCam.far = 52.3f;
		// Offsets by the tilter's local height so the tilter itself sits at posY + growth.
		this.turnerT.localPosition = new Vector3(0, posY + growth - tilterT.localPosition.y, 0);
	}
	
	public virtual void ResetTopDown()
	{
		this.myCam.far = 115;
		this.turnerT.localPosition = Vector3.zero;
		this.tilterT.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
		this.tilterT.localPosition = topVector;
		this.turnerT.localRotation = Quaternion.Euler(currentAngleV);
	}
	
	/// <summary>
	/// factor 0..1 sweeps from the current flower to the next one, 30 degrees on.
	/// </summary>
	public virtual void TurnToUnlockedFlower(float factor)
	{
		this.turnerT.localRotation = Quaternion.Euler(new Vector3(0, Mathf.LerpAngle(currentAngle, currentAngle + 30, factor), 0));
	}
	
	public virtual void ZoomOutAndMoveToCenter(float factor, bool zoomOut)
	{
		this.tilterT.localPosition = Vector3.Lerp(topVector, midVector, factor);
		if (zoomOut)
		{
			this.myCam.orthographicSize = Mathf.Lerp(closeCamSize, 20f, factor);
		}
	}
	
	/// <summary>
	/// Restarting StopSliding after StopAllCoroutines gives each call a fresh 2 s window before the
	/// slide stops.
	/// </summary>
	public virtual void ToTopView(bool on)
	{
		this.slideRotation = tilterT.localRotation;
		this.targetRotation = Quaternion.Euler(new Vector3(90, 0, 0));
		StopAllCoroutines();
		StartCoroutine(StopSliding(2f));
		this.sliding = on;
	}
	
	public virtual void SlideToTopView()
	{
		this.slideRotation = Quaternion.Slerp(slideRotation, targetRotation, Time.deltaTime * 10f);
		this.tilterT.localRotation = slideRotation;
	}
	
	public virtual IEnumerator StopSliding(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		this.sliding = false;
	}
	
	public virtual void EndParty()
	{
		// 0.8 gives size 18 and an 18-degree tilt.
		ZoomAndTilt(0.8f);
		this.partyTurning = true;
	}
	
	public virtual void StopPartyTurning()
	{
		Debug.Log(new Action(StopPartyTurning));
		this.partyTurning = false;
	}
}
