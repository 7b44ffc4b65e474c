/*
 * After StartSparkle, the emitter runs for three seconds. Every 0.05 seconds it jumps to a random
 * point on a randomly picked decoration. When the time is up, the emitter stops and the component
 * disables itself.
 */
using System;
using UnityEngine;

[Serializable]
public class sparkles : MonoBehaviour
{
	Transform[] nodesT;
	ParticleSystem sparklesP;
	float sparkleTime;
	float sparkleEnd;
	decorations[] allDecorationsS;
	public virtual void Start()
	{
		sparklesP = (ParticleSystem)GetComponent(typeof(ParticleSystem));
	}
	
	public virtual void Update()
	{
		if (Time.time >= sparkleEnd)
		{
			enabled = false;
			sparklesP.Stop();
		}
		else if (Time.time > sparkleTime)
		{
			Sparkle();
			sparkleTime = Time.time + 0.05f;
		}
	}
	
	public virtual void Sparkle()
	{
		// The end index of Random.Range is exclusive here, so any entry can be picked; a null
		// entry skips this move.
		decorations decorationsS = allDecorationsS[UnityEngine.Random.Range(0, allDecorationsS.Length)];
		if (decorationsS)
		{
			Transform decorationT = decorationsS.GetRandomDecoration();
			transform.position = decorationT.position;
		}
	}
	
	public virtual void StartSparkle(decorations[] decorationsS)
	{
		allDecorationsS = decorationsS;
		enabled = true;
		sparklesP.Play();
		sparkleEnd = Time.time + 3f;
	}
}
