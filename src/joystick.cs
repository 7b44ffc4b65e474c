/*
 * Converts a stick axis into a position. It places a target at the axis, aims the looker at it and
 * turns a finger pivot to the same heading. JoyMove returns the finger's world position.
 */
using System;
using UnityEngine;

[Serializable]
public class joystick : MonoBehaviour
{
	public Transform targetT;
	public Transform lookerT;
	public Transform fingerCenterT;
	public Transform fingerT;
	float reach;
	float reachTarget;
	float reachSpeed;
	float minReach;
	float maxReach;
	float joyAxisReach;
	float reachFactor;
	public virtual void Start()
	{
		minReach = 0f;
		maxReach = 1f;
		reach = maxReach;
	}
	
	public virtual Vector3 JoyTurn(int joyID, Vector3 axis)
	{
		MoveTarget(axis);
		return lookerT.localEulerAngles;
	}

	public virtual Vector3 JoyMove(int joyID, Vector3 axis)
	{
		// Scaling by 100000 makes Mathf.Clamp01 return 1 for any magnitude of at least 0.00001, so
		// nearly every deflection gives reachFactor + 1.
		joyAxisReach = reachFactor + Mathf.Clamp01(axis.magnitude * 100000);
		MoveTarget(axis * 100000);
		MoveFinger();
		return fingerT.position;
	}
	
	public virtual void MoveTarget(Vector3 targetV)
	{
		targetT.position = targetV;
		lookerT.LookAt(targetT);
	}
	
	public virtual void MoveFinger()
	{
		float turnY;
		Vector3 fingerL;
		fingerL = fingerCenterT.localEulerAngles;
		turnY = lookerT.localEulerAngles.y;
		// The looker's yaw becomes the pivot's z rotation, which swings the finger around the
		// center toward the stick direction.
		fingerL.z = turnY;
		fingerCenterT.localEulerAngles = fingerL;
		reach = Mathf.Lerp(reach, reachTarget, Time.deltaTime * reachSpeed);
		fingerL = fingerT.localPosition;
		// The finger sits along the pivot's local y at the reach distance.
		fingerL.y = joyAxisReach;
		fingerT.localPosition = fingerL;
	}
}
