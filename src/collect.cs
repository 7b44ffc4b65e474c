/*
 * Counts collected seeds and pushes the running total to the uiScore component on the /__UI
 * object, which Start looks up once; TouchSeed raises the count and GetCollected reads it back.
 */
using System;
using UnityEngine;

[Serializable]
public class collect : MonoBehaviour
{
    private int seeds;
    private uiScore scoreS;

    public virtual void Start()
    {
        GameObject uiO = GameObject.Find("/__UI");
        if (uiO)
        {
            scoreS = (uiScore)uiO.GetComponent(typeof(uiScore));
        }
        else
        {
            Debug.Log("collect couldn't find uiScore on Start");
        }
        // Resetting the count before SendScore makes the display start at zero.
        seeds = 0;
        SendScore();
    }

    public virtual void TouchSeed()
    {
        seeds++;
        SendScore();
    }

    public virtual void SendScore()
    {
        if (scoreS)
        {
            scoreS.ShowScore(seeds);
        }
    }

    public virtual int GetCollected()
    {
        return seeds;
    }
}
