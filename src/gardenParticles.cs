/*
 * Ties a particle system to garden scores. Emission is 200 per second per unit of overall score,
 * and the material takes the selected flower's color from kissScore.
 */
using System;
using UnityEngine;

[Serializable]
public class gardenParticles : MonoBehaviour
{
	public kissScore kissS;
	private ParticleSystem myParticles;
	
	public gardenParticles()
	{
	}
	
	public virtual void Start()
	{
		this.myParticles = (ParticleSystem) GetComponent(typeof(ParticleSystem));
	}
	
	public virtual void InitParticles(float overallScore)
	{
		myParticles.emissionRate = overallScore * 200f;
	}
	
	public virtual void FlowerSelected(float flowerID)
	{
		// IDs at or below zero are ignored, and fractional IDs are truncated.
		if (!(flowerID <= 0))
		{
			Color flowerColor = kissS.GetFlowerColor((int)flowerID);
			renderer.material.color = flowerColor;
		}
	}
}
