using System;
using UnityEngine;

[System.Serializable]
public class initPetals : MonoBehaviour
{
	public Renderer[] petalsR;
	public initPetals()
	{
	}
	/// <summary>
	/// Each petal renderer and all its descendants, inactive ones included, get the material at the
	/// same index, so myMaterials needs at least as many entries as petalsR.
	/// </summary>
	public virtual void InitPetals(Material[] myMaterials)
	{
		int num = 0;
		Renderer[] array = petalsR;
		int i = 0;
		for (int num2 = ((System.Array)array).Length; i < num2; i++)
		{
			Renderer renderer = array[i];
			Renderer[] componentsInChildren = ((Component)renderer).GetComponentsInChildren<Renderer>(true);
			int j = 0;
			Renderer[] array2 = componentsInChildren;
			int num3 = ((System.Array)array2).Length;
			while (j < num3)
			{
				Renderer renderer2 = array2[j];
				renderer2.material = myMaterials[num];
				j++;
			}
			num++;
		}
	}
}
