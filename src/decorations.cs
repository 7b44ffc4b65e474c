/*
 * Moves scene decorations around during a climax. The children of decorationsT, and of each stage
 * group that StageSet activates, are gathered into parallel lists of transforms and velocities.
 * While moving, one random decoration is picked every intervalTime and given a random horizontal
 * velocity, and every picked decoration is translated each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class decorations : MonoBehaviour
{
	public Transform decorationsT;
	public GameObject[] stageDecorations;
	private bool moving;
	private List<Transform> decorationList;
	private List<Vector3> decorationTargets;
	private int numberOfDecorations;
	private float myTime;
	private float intervalTime;
	private List<int> movingDecorations;
	private int numberOfMovingDecorations;
	public decorations()
	{
		intervalTime = 0.2f;
	}
	public virtual void Start()
	{
		moving = false;
		foreach (GameObject stageO in stageDecorations)
			stageO.SetActive(false);
		CollectDecorations();
	}
	public virtual void Update()
	{
		if (moving)
		{
			if (!(Time.time <= myTime))
			{
				TargetDecorations();
				myTime = Time.time + intervalTime;
			}
			MoveDecorations();
		}
	}
	public virtual void Climax(bool on)
	{
		movingDecorations = new List<int>();
		numberOfMovingDecorations = 0;
		// The first pick comes one second after the call. The moving list is rebuilt here, so
		// earlier picks stop moving.
		myTime = Time.time + 1f;
		moving = on;
	}
	public virtual void CollectDecorations()
	{
		// GetComponentsInChildren also returns the root's own Transform as its first entry, which
		// is skipped.
		Transform[] componentsInChildren = decorationsT.GetComponentsInChildren<Transform>();
		decorationList = new List<Transform>();
		decorationTargets = new List<Vector3>();
		int childIndex = 0;
		foreach (Transform item in componentsInChildren)
		{
			if (childIndex > 0)
			{
				decorationList.Add(item);
				decorationTargets.Add(Vector3.zero);
			}
			childIndex++;
		}
		numberOfDecorations = decorationList.Count;
	}
	public virtual void TargetDecorations()
	{
		int picked = UnityEngine.Random.Range(0, numberOfDecorations);
		// A decoration picked twice is listed twice, so it moves twice per frame at its latest
		// velocity.
		movingDecorations.Add(picked);
		numberOfMovingDecorations++;
		decorationTargets[picked] = new Vector3(UnityEngine.Random.Range(-5f, 5f), 0f, UnityEngine.Random.Range(-5f, 5f));
	}
	public virtual void MoveDecorations()
	{
		for (int i = 0; i < numberOfMovingDecorations; i++)
		{
			int decorationIndex = movingDecorations[i];
			Transform decorationT = decorationList[decorationIndex];
			// Translate uses local space by default. The targets act as velocities in units per
			// second.
			decorationT.Translate(decorationTargets[decorationIndex] * Time.deltaTime);
		}
	}
	public virtual void StageSet(int thisStage)
	{
		// Stage indexes past the end of the array are ignored.
		if (thisStage < stageDecorations.Length)
		{
			stageDecorations[thisStage].SetActive(true);
			Transform stageT = stageDecorations[thisStage].transform;
			int childIndex = 0;
			foreach (Transform item in stageT.GetComponentsInChildren<Transform>())
			{
				if (childIndex > 0)
				{
					decorationList.Add(item);
					decorationTargets.Add(Vector3.zero);
				}
				childIndex++;
			}
			numberOfDecorations = decorationList.Count;
		}
	}
	public virtual Transform GetRandomDecoration()
	{
		return decorationList[UnityEngine.Random.Range(0, decorationList.Count)];
	}
}
