/*
 * Forwards bud commands from a node to the createBuds component on the same object, which Go must
 * fetch before Buds, Data, Bounce or ClimaxIs are called. SuperBud picks an occasional special
 * bud, and Climax(true) sends AllBloom to all children with the current music time speed.
 */
using System;
using UnityEngine;

[Serializable]
public class node : MonoBehaviour
{
    public superBud superBudS;
    private createBuds budS;
    private musicTime timeS;
    private bool climax;
    private int superType;

    public virtual void Go(int numberOfPetals, int flowerID)
    {
        budS = (createBuds)gameObject.GetComponent(typeof(createBuds));
        timeS = (musicTime)GameObject.Find("/Time").GetComponent(typeof(musicTime));
        budS.Go(numberOfPetals, flowerID);
    }

    public virtual void Buds(float factor, int ID)
    {
        budS.Buds(factor, ID);
    }

    public virtual void Data(Vector3 vec, float flo, bool boo)
    {
        budS.Data(vec, flo, boo);
    }

    public virtual void SuperBud()
    {
        superType = 0;
        // This gives about a 2% chance, and never during climax; Random.Range with ints excludes
        // 3, so the type is 1 or 2.
        if (!climax && !(UnityEngine.Random.value >= 0.02f))
        {
            superType = UnityEngine.Random.Range(1, 3);
        }
        if (superBudS)
        {
            superBudS.Init(superType);
        }
    }

    public virtual void Climax(bool on)
    {
        climax = on;
        if (on)
        {
            BroadcastMessage("AllBloom", timeS.timeSpeed);
        }
    }

    public virtual void Bounce(bool on)
    {
        budS.Bounce(on);
    }

    public virtual void ClimaxIs(float climax)
    {
        budS.ClimaxIs(climax);
    }
}
