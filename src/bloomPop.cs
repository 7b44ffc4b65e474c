/*
 * Plays the burst particles once, 1.5 seconds after Start; PopNow cancels that pending wait and
 * plays them with no delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class bloomPop : MonoBehaviour
{
	public ParticleSystem burstP;

	public virtual void Start()
	{
		StartCoroutine(Pop(1.5f));
	}

	public virtual void PopNow()
	{
		StopAllCoroutines();
		StartCoroutine(Pop(0f));
	}

	public virtual IEnumerator Pop(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		burstP.Play();
	}
}
