/*
 * Data stores the flower ID and returns the petal count. Go then fills every myMaterials slot with
 * a fresh copy of that flower's material, passes the array to initPetals and starts openNode.
 */
using System;
using UnityEngine;

[Serializable]
public class petals : MonoBehaviour
{
  public initPetals petalS;
  public Material[] flowerMaterials;
  public Material[] myMaterials;
  private int myID;

  public petals()
  {
  }

  public virtual int Data(int flowerID)
  {
    this.myID = flowerID;
    return this.myMaterials.Length;
  }

  public virtual void Go()
  {
    for (int index = 0; index < this.myMaterials.Length; ++index)
      this.myMaterials[index] = (Material) UnityEngine.Object.Instantiate(this.flowerMaterials[this.myID]);
    this.petalS.InitPetals(this.myMaterials);
    this.GetComponent<openNode>().Go();
  }
}
