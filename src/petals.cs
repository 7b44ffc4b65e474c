using System;
using UnityEngine;

/// <summary>
/// Gives each petal its own copy of one flower material so colour and offset changes stay per
/// petal.
/// </summary>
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

  /// <summary>
  /// Must run before Go, because myID selects which entry of flowerMaterials is cloned.
  /// </summary>
  public virtual int Data(int flowerID)
  {
    this.myID = flowerID;
    return this.myMaterials.Length;
  }

  public virtual void Go()
  {
    Material[] myMaterials = this.myMaterials;
    int index1 = 0;
    int length = myMaterials.Length;
    while (index1 < length)
    {
      Material material = (Material) UnityEngine.Object.Instantiate(this.flowerMaterials[this.myID]);
      myMaterials[index1] = material;
      ++index1;
    }
    this.petalS.InitPetals(this.myMaterials);
    this.GetComponent<openNode>().Go();
  }
}
