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
		GameObject[] array = stageDecorations;
		int i = 0;
		for (int num = ((System.Array)array).Length; i < num; i++)
			array[i].SetActive(false);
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
		myTime = Time.time + 1f;
		moving = on;
	}
	public virtual void CollectDecorations()
	{
		// The first entry is decorationsT itself, which is skipped so only its descendants move.
		Transform[] componentsInChildren = ((Component)decorationsT).GetComponentsInChildren<Transform>();
		decorationList = new List<Transform>();
		decorationTargets = new List<Vector3>();
		int num = 0;
		int i = 0;
		Transform[] array = componentsInChildren;
		int num2 = ((System.Array)array).Length;
		while (i < num2)
		{
			Transform item = array[i];
			if (num > 0)
			{
				decorationList.Add(item);
				decorationTargets.Add(Vector3.zero);
			}
			num++;
			i++;
		}
		numberOfDecorations = decorationList.Count;
	}
	public virtual void TargetDecorations()
	{
		// The same decoration can be picked again; it then appears twice in the moving list and
		// moves twice as fast.
		int num = UnityEngine.Random.Range(0, numberOfDecorations);
		movingDecorations.Add(num);
		numberOfMovingDecorations++;
		decorationTargets[num] = new Vector3(UnityEngine.Random.Range(-5f, 5f), 0f, UnityEngine.Random.Range(-5f, 5f));
	}
	public virtual void MoveDecorations()
	{
		for (int i = 0; i < numberOfMovingDecorations; i++)
		{
			int num = movingDecorations[i];
			Transform transform = decorationList[num];
			Vector3 vector = decorationTargets[num];
			transform.Translate(vector * Time.deltaTime);
		}
	}
	public virtual void StageSet(int thisStage)
	{
		// Stages past the end of the array add nothing; a stage's descendants are added to the
		// movable list once per call.
		int num = stageDecorations.Length;
		if (thisStage < num)
		{
			stageDecorations[thisStage].SetActive(true);
			Transform stageT = stageDecorations[thisStage].transform;
			int num2 = 0;
			int i = 0;
			Transform[] componentsInChildren = ((Component)stageT).GetComponentsInChildren<Transform>();
			int num3 = ((System.Array)componentsInChildren).Length;
			while (i < num3)
			{
				Transform item = componentsInChildren[i];
				if (num2 > 0)
				{
					decorationList.Add(item);
					decorationTargets.Add(Vector3.zero);
				}
				num2++;
				i++;
			}
			numberOfDecorations = decorationList.Count;
		}
	}
	public virtual Transform GetRandomDecoration()
	{
		return decorationList[UnityEngine.Random.Range(0, decorationList.Count)];
	}
}
