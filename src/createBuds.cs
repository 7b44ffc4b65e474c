/*
 * Spawns bud objects from a template at fixed positions and shows or hides them on request,
 * initialising each shown bud through its budTouch. Go must run first, because every other call
 * reads buds and budTouchS. Go creates the buds once and refreshes their setup on later calls. A
 * shown bud opens to the smaller of flowerOpen and arousalFactor.
 */
using System;
using UnityEngine;

[System.Serializable]
public class createBuds : MonoBehaviour
{
	public Transform[] budPos;
	public GameObject myBudO;
	public GameObject[] buds;
	private float arousalFactor;
	private float flowerOpen;
	private Transform budsT;
	private budTouch[] budTouchS;
	private int stage;
	private int flowerID;
	public createBuds()
	{
	}
	public virtual void ArousalIs(float arousal)
	{
		arousalFactor = arousal;
	}
	public virtual void Arousal(bool on)
	{
		if (on)
		{
			arousalFactor = 1;
			flowerOpen = 1;
		}
		else
		{
			arousalFactor = 0;
			flowerOpen = 0;
		}
	}
	public virtual void FlowerOpen(float thisOpen)
	{
		flowerOpen = thisOpen;
	}
	public virtual void Go(int numberOfPetals, int thisID)
	{
		Transform seedTargetT = ((Transform)Camera.main.GetComponent(typeof(Transform))).Find("Seed Target");
		flowerID = thisID;
		bool firstCall = buds.Length == 0;
		if (firstCall)
			buds = new GameObject[budPos.Length];
		budTouchS = new budTouch[budPos.Length];
		// This is read before the template is destroyed. On later calls myBudO tests as null, and
		// budsT keeps the first parent.
		if (myBudO)
			budsT = myBudO.transform.parent;
		for (int i = 0; i < budPos.Length; i++)
		{
			GameObject budO = null;
			if (firstCall)
			{
				budO = (GameObject)UnityEngine.Object.Instantiate(myBudO, budPos[i].position, budPos[i].rotation);
				budO.name = i.ToString();
				budO.transform.parent = budsT;
				buds[i] = budO;
			}
			else
				budO = buds[i];
			budTouch touch = (budTouch)budO.GetComponent(typeof(budTouch));
			budTouchS[i] = touch;
			touch.InitFlower(numberOfPetals, flowerID, seedTargetT);
			budO.SetActive(false);
		}
		if (firstCall)
			UnityEngine.Object.Destroy(myBudO);
	}
	public virtual void Buds(float factor, int ID)
	{
		if (!(factor < 0))
		{
			for (int i = 0; i < buds.Length; i++)
			{
				// A factor of 0 shows only bud ID. A positive factor shows each bud with that
				// probability, so 0.3 shows about 30% of them.
				bool show = (factor != 0) ? (UnityEngine.Random.value < factor) : (ID == i);
				buds[i].SetActive(show);
				InitBud(show, budTouchS[i]);
			}
			budsT.gameObject.SetActive(true);
		}
		else if (!(factor > -1))
		{
			// A factor of -1 or below shows the container and teases every bud. A factor between
			// -1 and 0 hides the container.
			budsT.gameObject.SetActive(true);
			foreach (budTouch touch in budTouchS)
				touch.Tease();
		}
		else
			budsT.gameObject.SetActive(false);
	}
	public virtual void Data(Vector3 vec, float flo, bool boo)
	{
		if (!(vec.magnitude <= 0))
		{
			for (int i = 0; i < buds.Length; i++)
			{
				// A bud is shown when its index equals any component of vec. For example, (2,5,0)
				// shows buds 0, 2 and 5.
				bool match = vec.x == i || vec.y == i || vec.z == i;
				buds[i].SetActive(match);
				InitBud(match, budTouchS[i]);
			}
		}
		else
		{
			// For a zero vector, flo indexes a single bud, which boo shows or hides.
			buds[(int)flo].SetActive(boo);
			if (boo)
				InitBud(boo, budTouchS[(int)flo]);
		}
	}
	public virtual void Bounce(bool on)
	{
		for (int i = 0; i < buds.Length; i++)
		{
			if (buds[i].activeSelf)
			{
				StartCoroutine(budTouchS[i].Bounce(on));
			}
		}
	}
	public virtual void ClimaxIs(float climax)
	{
		foreach (budTouch touch in budTouchS)
			touch.ClimaxIs(climax);
	}
	public virtual void InitBud(bool on, budTouch myTouch)
	{
		if (on)
			myTouch.Init(Mathf.Min(flowerOpen, arousalFactor), stage);
		else if (flowerID == 11)
		{
			// A hidden bud on flower 11 may get a buddy. At stage 2 with arousalFactor 0.5, the
			// chance is (0.1 + 0.2) × 0.5 = 0.15.
			float buddyChance = (0.1f + (float)stage * 0.1f) * arousalFactor;
			if (!(UnityEngine.Random.value >= buddyChance))
				myTouch.RandomBuddy();
		}
	}
	public virtual void StageSet(int thisStage)
	{
		stage = thisStage;
	}
}
