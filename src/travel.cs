/*
 * Moves this object along one path segment and aims the main camera's parent along a matching look
 * segment. Node snapshots the positions and up vectors, so it must run before Data, and later
 * moves of those transforms are not followed.
 */
using System;
using UnityEngine;

[Serializable]
public class travel : MonoBehaviour
{
	private Vector3 startPos;
	private Vector3 nextPos;
	private Vector3 lookPos;
	private Vector3 lookNextPos;
	private Vector3 lookUp;
	private Vector3 lookNextUp;
	private Transform myT;
	private Transform cameraManT;
	private Vector3 myPosition;
	
	public travel()
	{
	}
	
	public virtual void Awake()
	{
		myT = transform;
		cameraManT = Camera.main.transform.parent;
	}
	
	public virtual void Node(Transform startT, Transform nextT, Transform lookT, Transform lookNextT)
	{
		this.startPos = startT.position;
		this.nextPos = nextT.position;
		this.lookPos = lookT.position;
		this.lookNextPos = lookNextT.position;
		this.lookUp = lookT.up;
		this.lookNextUp = lookNextT.up;
	}
	
	public virtual void Data(float fraction)
	{
		Vector3 pathPos = Vector3.Lerp(startPos, nextPos, fraction);
		// Vector3.Lerp clamps its factor to 1, so at 100 fps or slower the position lands on the
		// path point every frame.
		this.myPosition = Vector3.Lerp(myPosition, pathPos, Time.deltaTime * 100f);
		myT.position = myPosition;
		cameraManT.LookAt(Vector3.Lerp(lookPos, lookNextPos, fraction), Vector3.Lerp(lookUp, lookNextUp, fraction));
	}
}
