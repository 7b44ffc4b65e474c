/*
 * Each frame, sets a uniform scale from a sine wave, moving from myBase to myBase plus
 * myIntensity.
 */
using System;
using UnityEngine;

[Serializable]
public class pulsate : MonoBehaviour
{
	public Transform myT;
	public float mySpeed = 4f;
	public float myIntensity = 0.2f;
	public float myBase;
	public virtual void Start()
	{
		if (!myT)
			myT = transform;
		// Intensity 0.2 gives base 0.9, so the scale swings from 0.9 to 1.1 around 1; a base left
		// at 0 is always replaced.
		if (myBase == 0)
			myBase = (1f - myIntensity * 0.5f);
	}
	
	public virtual void Update()
	{
		float v = (myBase + (Mathf.Sin(Time.time * mySpeed) + 1f) * 0.5f * myIntensity);
		myT.localScale = new Vector3(v, v, v);
	}
}
