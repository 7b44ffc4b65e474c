/*
 * Hides its object on Awake; Go prepares the petal materials before building the tunnel for
 * flowerID.
 */
using System;
using UnityEngine;

[Serializable]
public class initTunnel : MonoBehaviour
{
  public initTunnel()
  {
  }

  public virtual void Awake()
  {
    this.gameObject.SetActive(false);
  }

  public virtual void Go(int flowerID)
  {
    this.GetComponent<petals>().Go();
    this.GetComponent<createTunnel>().Go(flowerID);
  }
}
