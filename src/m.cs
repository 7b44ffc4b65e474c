/*
 * Offers an inspector slot for a column-parts transform; its Start and EnterFlower methods have
 * empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class m : MonoBehaviour
{
	public Transform columnPartsT;
	Renderer[] columnR;
	public virtual void Start()
	{
	}
	
	public virtual void EnterFlower()
	{
	}
}
