/*
 * Gives every renderer under each petal, inactive children included, the material at that petal's
 * index in myMaterials.
 */
using System;
using UnityEngine;

[System.Serializable]
public class initPetals : MonoBehaviour
{
	public Renderer[] petalsR;
	public initPetals()
	{
	}
	public virtual void InitPetals(Material[] myMaterials)
	{
		int petal = 0;
		foreach (Renderer petalR in petalsR)
		{
			foreach (Renderer childR in petalR.GetComponentsInChildren<Renderer>(true))
			{
				childR.material = myMaterials[petal];
			}
			petal++;
		}
	}
}
