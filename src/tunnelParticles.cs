/*
 * Every 2.1 seconds, sets the particle emission rate in proportion to the delight value. The
 * particles use flowerColor, and Node attaches the emitter to a node. Climax cuts the rate to 70%
 * and keeps it there.
 */
using System;
using UnityEngine;

[Serializable]
public class tunnelParticles : MonoBehaviour
{
	public delight delightS;
	public Color flowerColor;
	ParticleSystem myParticles;
	float delightTime;
	float maxDelight = 50;
	float maxParticles = 160;
	public virtual void Start()
	{
		myParticles = (ParticleSystem)GetComponent(typeof(ParticleSystem));
		renderer.material.color = flowerColor;
		bool lowDevice = false;
		if (PlayerPrefs.GetInt("lowrez", 0) > 0)
			lowDevice = true;
		if (lowDevice)
			maxParticles *= 0.5f;
	}
	
	public virtual void Update()
	{
		if (Time.time > delightTime)
		{
			ParticleDelight();
			delightTime = Time.time + 2.1f;
		}
	}
	
	public virtual void ParticleDelight()
	{
		float hilarity = delightS.GetDelight();
		// A delight of 25 gives 25 / 50 * 160 = 80; the clamp turns 0 into 1 and 100 into 160.
		myParticles.emissionRate = Mathf.Clamp(hilarity / maxDelight * maxParticles, 1, maxParticles);
	}
	
	public virtual void Node(Transform nodeT)
	{
		transform.parent = nodeT;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}
	
	public virtual void Climax()
	{
		// Disabling Update keeps ParticleDelight from overwriting the reduced rate.
		enabled = false;
		myParticles.emissionRate *= 0.7f;
	}
}
