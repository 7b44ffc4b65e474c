/*
 * Picks how the node passed in by the tunnel shows its buds, calling that node's Buds or Data with
 * arguments from one of seven patterns. The arousal and climax flags override formType, and an
 * unknown formType falls back to the random pattern. All patterns share counter, budParam and the
 * flags across calls. They also read nodeS, which only BudFormation sets.
 */
using System;
using UnityEngine;

[Serializable]
public class budFormation : MonoBehaviour
{
  public int formType;
  public int paramA;
  public int paramB;
  public float randomLimit = 0.4f;
  private bool arousal;
  private bool climax;
  private int counter;
  private float budParam;
  private bool budSwitch;
  private node nodeS;
  private int floodCounter;
  private bool skip;

  public budFormation()
  {
  }

  public virtual void Arousal(bool on)
  {
    this.arousal = on;
  }

  public virtual void Climax(bool on)
  {
    this.floodCounter = 3;
    this.climax = on;
  }

  public virtual void BudFormation(Transform cameraNodeT)
  {
    this.nodeS = cameraNodeT.GetComponent<node>();
    if (this.arousal)
    {
      if (this.climax)
        this.nodeS.Buds(-1f, 0);
      else
        this.nodeS.Buds(0.6f, 0);
    }
    else if (this.climax)
    {
      // Climax sets floodCounter to 3, so the first call gives -0.5 and raises it to 4. The next
      // call gives -1 and resets it to 0, and after that four -0.5 calls come before each -1.
      if (this.floodCounter > 3)
      {
        this.nodeS.Buds(-1f, 0);
        this.floodCounter = 0;
      }
      else
      {
        this.nodeS.Buds(-0.5f, 0);
        ++this.floodCounter;
      }
    }
    else
    {
      switch (this.formType)
      {
        case 0:
          this.RandomBudsEverywhere();
          break;
        case 1:
          this.AllBudsEveryXFrames();
          break;
        case 2:
          this.BudsInSpiral();
          break;
        case 3:
          this.TwoSpiralsOfBuds();
          break;
        case 4:
          this.RegularPatternOfBuds();
          break;
        case 5:
          this.AlternatingGroups();
          break;
        case 6:
          this.ThickSpiral();
          break;
        default:
          this.RandomBudsEverywhere();
          break;
      }
    }
  }

  public virtual void RandomBudsEverywhere()
  {
    this.nodeS.Buds(this.randomLimit, 0);
  }

  public virtual void AllBudsEveryXFrames()
  {
    // With paramA 2 the calls go -0.5, -0.5, 1 and then repeat, so one call in every paramA + 1
    // passes 1.
    if (this.counter < this.paramA)
    {
      ++this.counter;
      this.budParam = -0.5f;
    }
    else
    {
      this.counter = 0;
      this.budParam = 1f;
    }
    this.nodeS.Buds(this.budParam, 0);
  }

  public virtual void BudsInSpiral()
  {
    ++this.counter;
    // Yields 1 to paramA - 1 and then 0; with paramA 4 that is 1, 2, 3, 0. A paramA of zero or
    // less never matches, so counter keeps growing.
    if (this.counter == this.paramA)
      this.counter = 0;
    this.nodeS.Buds(0.0f, this.counter);
  }

  public virtual void TwoSpiralsOfBuds()
  {
    // After counter lands on paramA / 2 or 0, the next call repeats the same values. With paramA 4
    // the (counter, budParam) pairs run (1,3), (2,2), (2,2), (3,1), (0,4), (0,4).
    if (this.skip)
      this.skip = false;
    else
    {
      ++this.counter;
      if (this.counter == this.paramA)
        this.counter = 0;
      this.budParam = (float) (this.paramA - this.counter);
      this.skip = this.counter == this.paramA / 2 || this.counter == 0;
    }
    this.nodeS.Data(new Vector3((float) this.counter, this.budParam, -1f), this.budParam, true);
  }

  public virtual void RegularPatternOfBuds()
  {
    for (int i = 0; i < this.paramA; ++i)
    {
      // counter persists across calls, so true falls every paramB + 1 slots even across calls;
      // paramB 2 gives false, false, true.
      bool buds = this.counter == this.paramB;
      if (buds)
        this.counter = 0;
      else
        ++this.counter;
      this.nodeS.Data(Vector3.zero, (float) i, buds);
    }
  }

  public virtual void AlternatingGroups()
  {
    // The counter is checked before it is incremented, so each run lasts paramA + 1 calls at 1 and
    // then paramB + 1 calls at 0.
    if (this.budSwitch)
    {
      if (this.counter > this.paramB)
      {
        this.budSwitch = !this.budSwitch;
        this.counter = 0;
      }
    }
    else if (this.counter > this.paramA)
    {
      this.budSwitch = !this.budSwitch;
      this.counter = 0;
    }
    ++this.counter;
    if (this.budSwitch)
      this.budParam = 0.0f;
    else
      this.budParam = 1f;
    this.nodeS.Buds(this.budParam, -1);
  }

  public virtual void ThickSpiral()
  {
    ++this.counter;
    if (this.counter == this.paramA)
      this.counter = 0;
    // The three indices are counter, counter + 1 and counter + 2, wrapped past paramA; paramA 4
    // with counter 3 gives (3, 0, 1).
    float second = (float) (this.counter + 1);
    if (second == this.paramA)
      second = 0.0f;
    else if (second == this.paramA + 1)
      second = 1f;
    float third = (float) (this.counter + 2);
    if (third == this.paramA)
      third = 0.0f;
    else if (third == this.paramA + 1)
      third = 1f;
    else if (third == this.paramA + 2)
      third = 2f;
    Vector3 rgb = new Vector3((float) this.counter, second, third);
    this.nodeS.Data(rgb, 0.0f, false);
  }
}
