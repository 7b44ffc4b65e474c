/*
 * Turns a flower's delight into a rating from 0 to 3, lights the temple rings that show each
 * flower's rating, and animates the award in front of the camera. Data computes the rating, passes
 * it to introText and kissScore, and returns it with completion flags. Timer, called afterwards
 * with a rising 0..1 factor, places the score display on the camera rig and copies in one ring per
 * rating step as the factor passes 0.2, 0.4 and 0.6. Rings are found by a name made of ringPath,
 * the flower index and the ring number.
 */
using System;
using UnityEngine;

[Serializable]
public class rateScore : MonoBehaviour
{
    public introText introS;
    public gardenSounds soundS;
    public Renderer camFrameR;
    public Transform camRateScoreT;
    public Transform camManT;
    public ParticleSystem confetti;
    public Vector2[] frameTexPos;
    private kissScore kissS;
    private int flowerID;
    private float difficultyFactor;
    private int newRate;
    private string ringPath;
    private Vector3 camRateScoreOffsetV;
    private Vector3 camRateScoreAnglesV;
    private bool rate1Done;
    private bool rate2Done;
    private bool rate3Done;
    private bool confettiDone;
    private UnityScript.Lang.Array rateObjects;

    public rateScore()
    {
        difficultyFactor = 15f;
        ringPath = "/Garden Temple/garden_temple/rings/Ring";
        camRateScoreOffsetV = new Vector3(0f, 2f, 4f);
        camRateScoreAnglesV = new Vector3(0f, 180f, 0f);
    }

    public virtual int[] Data(int thisID, int thisRate, float myDelight, bool newScore, int[] rates, float climaxTime)
    {
        flowerID = thisID;
        // Example: delight 50 over difficulty 15 is 3.33, which is capped to 3; delight 29 gives
        // 1.93, which truncates to rate 1.
        newRate = (int)Mathf.Min(myDelight / difficultyFactor, 3f);
        introS.SetRate(newRate);
        kissS = (kissScore)GetComponent(typeof(kissScore));
        kissS.SetRate(newRate, climaxTime, thisID);
        int allComplete = 1;
        for (int index = 1; index < rates.Length; index++)
        {
            int rate = rates[index];
            for (int i = 1; i < 4; i++)
            {
                // Ring i of a flower is shown when that flower's stored rate is at least i.
                GameObject.Find(ringPath + index + i).renderer.enabled = rate >= i;
            }
            // allComplete stays 1 only when every other flower already has rate 3; the current
            // flower is decided below.
            if (index != flowerID && rate < 3)
            {
                allComplete = 0;
            }
        }
        if (newScore)
        {
            GenerateTextPos();
            camFrameR.material.mainTextureOffset = frameTexPos[flowerID];
        }
        int newlyComplete = 0;
        // A flower already at 3 leaves both flags as they are; otherwise reaching 3 now sets
        // newlyComplete, and falling short clears allComplete.
        if (thisRate < 3)
        {
            if (newRate < 3)
            {
                allComplete = 0;
            }
            else
            {
                newlyComplete = 1;
            }
        }
        return new int[3] { newRate, allComplete, newlyComplete };
    }

    public virtual void GenerateTextPos()
    {
        int frameIndex = 1;
        for (float row = 0f; row < 3f; row += 1f)
        {
            for (float col = 0f; col < 4f; col += 1f)
            {
                // Fills frames 1 to 12 as a 4 by 3 grid; for example, frame 6 is row 1, column 1,
                // at offset (0.25, -0.3433).
                frameTexPos[frameIndex] = new Vector2(0.25f * col, -0.01f - 0.3333f * row);
                frameIndex++;
            }
        }
    }

    public virtual void Timer(float factor)
    {
        camRateScoreT.parent = camManT;
        camRateScoreT.localPosition = camRateScoreOffsetV;
        camRateScoreT.localEulerAngles = camRateScoreAnglesV;
        // Each ring is made only once, guarded by its flag, and only for ratings high enough to
        // earn it.
        if (!(factor <= 0.6f))
        {
            if (newRate >= 3 && !rate3Done)
            {
                rate3Done = true;
                MakeRate("3");
            }
        }
        else if (!(factor <= 0.4f))
        {
            if (newRate >= 2 && !rate2Done)
            {
                rate2Done = true;
                MakeRate("2");
            }
        }
        else if (!(factor <= 0.2f) && newRate >= 1 && !rate1Done)
        {
            rate1Done = true;
            MakeRate("1");
        }
        if (!confettiDone && !(factor >= (float)newRate * 0.3f))
        {
            ShowConfetti();
        }
    }

    public virtual void MakeRate(string rateID)
    {
        GameObject ringO = GameObject.Find(ringPath + flowerID + rateID);
        GameObject copyO = (GameObject)UnityEngine.Object.Instantiate(ringO);
        Transform copyT = copyO.transform;
        copyT.parent = camRateScoreT;
        copyT.localPosition = Vector3.zero;
        copyT.localEulerAngles = Vector3.zero;
        copyO.renderer.enabled = true;
        ringO.renderer.enabled = true;
        soundS.PlayRate();
        confetti.Emit(30);
    }

    public virtual void ShowConfetti()
    {
        Transform confettiT = confetti.transform;
        confettiT.parent = camRateScoreT;
        confettiT.localPosition = new Vector3(0f, 0f, 1f);
        confettiT.localEulerAngles = Vector3.zero;
        confettiDone = true;
    }

    public virtual void RemoveRateObjects()
    {
        foreach (Renderer r in camRateScoreT.GetComponentsInChildren<Renderer>())
        {
            // Hides every renderer under the score display except those named frame_Heart.
            r.enabled = r.name == "frame_Heart";
        }
    }

    public virtual void FillCurrentRate()
    {
        for (int i = 1; i < 4; i++)
        {
            // Lights all three rings of the current flower.
            GameObject.Find(ringPath + flowerID + i).renderer.enabled = true;
        }
    }
}
