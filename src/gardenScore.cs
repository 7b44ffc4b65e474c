/*
 * Shows each garden's fill as a texture offset, blended between an empty and a full offset by its
 * stored 0..1 value. Data records the states and, when flowerID is not -1, sets every garden to
 * its target at once. On a new score it adds to the scored garden, and Timer then blends that
 * garden's material toward the new state with a 0..1 factor. ShowGardens(true) instead lets Update
 * ease the gardens toward their targets frame by frame.
 */
using System;
using UnityEngine;

[Serializable]
public class gardenScore : MonoBehaviour
{
    public Renderer[] gardensR;
    private Material newGardenM;
    public gardenSounds soundS;
    private Vector2 gardenEmptyV;
    private Vector2 gardenFullV;
    private float gardenState;
    private float newGardenState;
    private float[] gardens;
    private Vector2[] gardenFill;
    private Vector2[] gardenFull;
    private bool fillingGardens;

    public gardenScore()
    {
        gardenEmptyV = new Vector2(0f, -0.04f);
        gardenFullV = new Vector2(0f, -0.4f);
    }

    public virtual void Update()
    {
        if (fillingGardens)
        {
            FillGardens(Time.deltaTime);
        }
    }

    public virtual float Data(int flowerID, float thisState, int numberOfSeeds, bool newScore, float[] gardenScore, int lastUnlocked)
    {
        Debug.Log("gardenScore Data at " + Time.time);
        gardenState = thisState;
        gardens = gardenScore;
        if (flowerID != -1)
        {
            ShowGardens(false);
            FillGardens(1f);
        }
        if (newScore)
        {
            // Each seed adds 0.003, so 100 seeds raise the state by 0.3.
            newGardenState = gardenState + (float)numberOfSeeds * 0.003f;
            newGardenM = gardensR[flowerID].material;
            gardenScore[flowerID] = newGardenState;
        }
        soundS.StartBirds(gardenScore, lastUnlocked, flowerID);
        return newGardenState;
    }

    public virtual void Timer(float factor)
    {
        newGardenM.mainTextureOffset = Vector2.Lerp(gardenEmptyV, gardenFullV, Mathf.Lerp(gardenState, newGardenState, factor));
    }

    public virtual void ShowGardens(bool slowly)
    {
        int count = gardensR.Length;
        gardenFill = new Vector2[count];
        gardenFull = new Vector2[count];
        for (int i = 1; i < count; i++)
        {
            gardenFull[i] = Vector2.Lerp(gardenEmptyV, gardenFullV, gardens[i]);
        }
        fillingGardens = slowly;
    }

    public virtual void FillGardens(float timeFactor)
    {
        bool filled = true;
        for (int i = 1; i < gardensR.Length; i++)
        {
            // Each call moves a fraction timeFactor of the remaining gap, so with deltaTime the
            // offsets ease in and slow down near the target.
            gardenFill[i] = Vector2.Lerp(gardenFill[i], gardenFull[i], timeFactor);
            float distance = Vector2.Distance(gardenFill[i], gardenFull[i]);
            // Within 0.001 the value snaps to the target; filling stops only when every garden
            // from index 1 up has arrived.
            if (!(distance <= 0.001f))
            {
                filled = false;
            }
            else
            {
                gardenFill[i] = gardenFull[i];
            }
            gardensR[i].material.mainTextureOffset = gardenFill[i];
        }
        fillingGardens = !filled;
    }
}
