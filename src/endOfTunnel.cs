/*
 * Node parks this object at a node's origin. MoveEnd then slides it along local z by fraction of
 * the Anchor's z offset, and pulses the end plane's scale. If Init has not run, MoveEnd calls it
 * first.
 */
using System;
using UnityEngine;

[Serializable]
public class endOfTunnel : MonoBehaviour
{
  public Transform anchorT;
  public Transform endPlaneParentT;
  private float anchorOffset;
  private Transform endT;
  private bool initDone;

  public endOfTunnel()
  {
  }

  public virtual void Init()
  {
    this.anchorOffset = this.anchorT.localPosition.z;
    this.endT = this.transform;
    this.initDone = true;
  }

  public virtual void MoveEnd(float thisTime, float fraction)
  {
    if (!this.initDone)
      this.Init();
    this.endT.localPosition = new Vector3(0.0f, 0.0f, fraction * this.anchorOffset);
    // The sine keeps the scale between 0.9 and 1.0.
    float scale = (Mathf.Sin(thisTime) + 1f) * 0.05f + 0.9f;
    this.endPlaneParentT.localScale = new Vector3(scale, scale, scale);
  }

  public virtual void Node(Transform nodeT)
  {
    this.transform.parent = nodeT;
    this.transform.localPosition = Vector3.zero;
    this.transform.localRotation = Quaternion.identity;
  }
}
