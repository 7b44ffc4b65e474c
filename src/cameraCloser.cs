/*
 * Zooms the main camera in and shrinks burstT together once StartCloser(true) runs. The
 * orthographic size drops 9 units per second and the burst scale 0.3 per second from 1, and each
 * is floored at 0.1.
 */
using System;
using UnityEngine;

[Serializable]
public class cameraCloser : MonoBehaviour
{
	public Transform burstT;
	private bool closer;
	private Camera myCam;
	private float camSize;
	private float burstScale;
	
	public cameraCloser()
	{
		burstScale = 1;
	}
	
	public virtual void StartCloser(bool on)
	{
		this.myCam = Camera.main;
		this.camSize = this.myCam.orthographicSize;
		this.closer = on;
	}
	
	public virtual void Update()
	{
		if (this.closer)
		{
			GetCloser();
		}
	}
	
	public virtual void GetCloser()
	{
		this.myCam.orthographicSize = Mathf.Max(0.1f, camSize);
		camSize -= Time.deltaTime * 9f;
		burstT.localScale = (Mathf.Max(0.1f, burstScale) * Vector3.one);
		burstScale -= Time.deltaTime * 0.3f;
	}
}
