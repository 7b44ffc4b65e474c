/*
 * Drives score displays: a delight number that counts up in steps toward its target, a seed count,
 * a climax bar moved by texture offset, rate alerts on stage changes, and a pulsing blush after a
 * failed flower. When effects are enabled it also runs a motion blur whose target follows arousal
 * and climax. The blur switches itself off once it eases below blurLimit.
 */
using System;
using UnityEngine;

[Serializable]
public class uiScore : MonoBehaviour
{
    public uiBorder borderS;

    public rateAlert rateS;

    public MotionBlur blurS;

    public TextMesh DelightNumberText;

    public TextMesh SeedsNumberText;

    public Renderer climaxR;

    private Material climaxScoreMat;

    private float climax;

    private int delightRound;

    private int countedDelight;

    private float countTime;

    private int rate;

    /// <summary>
    /// Highest stage that still triggers a rate alert.
    /// </summary>
    private int maxRate = 3;

    private bool inFlower;

    private bool blurring;

    private float blurTarget;

    private float blurAmount;

    private float blurLimit = 0.01f;

    private bool effectsEnabled;

    public Material blushMat;

    private bool failed;

    private Transform myT;

    private float mySpeed = 4f;

    private float myIntensity = 0.5f;

    private float myBase;

    public virtual void Start()
    {
        climaxScoreMat = climaxR.material;
        blurS.enabled = false;
    }

    public virtual void Update()
    {
        // Steps every 0.05 s until the shown number reaches delightRound.
        if (countedDelight < delightRound && Time.time > countTime)
        {
            CountScore();
            countTime = Time.time + 0.05f;
        }

        if (failed)
        {
            Blush();
        }

        if (effectsEnabled && blurring)
        {
            // Easing toward a negative target lets blurAmount fall below blurLimit, which turns
            // the blur off.
            blurAmount = Mathf.Lerp(blurAmount, blurTarget, Time.deltaTime);
            if (blurAmount < blurLimit)
            {
                blurS.blurAmount = 0;
                blurring = false;
                blurS.enabled = false;
                return;
            }

            blurS.blurAmount = blurAmount;
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        inFlower = level != 13;
        if (inFlower)
        {
            countedDelight = 0;
            delightRound = 0;
            countTime = 0;
            ShowScore(0);
            rate = 0;
            ShowDelight(0, 666);
            ShowClimax(0);
            failed = false;
            Color color = blushMat.color;
            color.a = 0;
            blushMat.color = color;
            return;
        }

        // On entering level 13, a flower with no reached stage (rate 0 or less) starts the blush
        // pulse.
        failed = rate <= 0;
    }

    public virtual void CountScore()
    {
        int difference = delightRound - countedDelight;
        // An integer tenth of the gap, at least 1: from 0 toward 250 it shows 25, 47, 67 and so
        // on, ending in single steps once the gap is under 20.
        countedDelight += Mathf.Max(1, difference / 10);
        DelightNumberText.text = countedDelight.ToString();
    }

    public virtual void ShowScore(int numberOfSeeds)
    {
        if (numberOfSeeds > 0)
        {
            SeedsNumberText.text = numberOfSeeds.ToString();
            return;
        }

        SeedsNumberText.text = string.Empty;
    }

    public virtual void ShowDelight(float delightScore, float difficultyFactor)
    {
        if (delightScore > 0)
        {
            // Shown in hundredths, truncated: 1.234 becomes 123.
            delightRound = (int) (delightScore * 100);
        }
        else
        {
            DelightNumberText.text = string.Empty;
            delightRound = 0;
            countedDelight = 0;
        }

        if (delightScore > 0)
        {
            borderS.ShowDelight(delightScore);
        }
    }

    public virtual void StageChange(int stageNum)
    {
        rate = stageNum;
        if (rate <= maxRate)
        {
            rateS.StartRate(rate);
        }
    }

    public virtual void FailedRate()
    {
        rateS.StartRate(0);
    }

    public virtual void AllowSkipToGarden(bool on)
    {
        uiVisibility visS = (uiVisibility) GetComponent(typeof(uiVisibility));
        visS.AllowSkipToGarden(on);
    }

    public virtual void ShowClimax(float thisClimax)
    {
        climax = Mathf.Clamp01(thisClimax);
        // Climax 0.5 moves the texture halfway to -0.055, i.e. -0.0275 on y.
        climaxScoreMat.mainTextureOffset = Vector2.Lerp(Vector2.zero, new Vector2(0, -0.055f), climax);
        if (effectsEnabled)
        {
            // The blur target is twice the climax and never below blurLimit, so climax alone never
            // turns the blur off.
            blurTarget = Mathf.Max(climax * 2f, blurLimit);
        }
    }

    public virtual void StoredDelight(float flower)
    {
        borderS.StoredDelight(flower);
    }

    public virtual void Climax(bool on)
    {
        if (on)
        {
            AllowSkipToGarden(false);
            if (effectsEnabled)
            {
                // A negative target lets the blur fade and disable itself.
                blurTarget = -1f;
            }
        }
    }

    public virtual void Arousal(bool full)
    {
        if (effectsEnabled)
        {
            if (full)
            {
                blurring = true;
                blurS.enabled = true;
                blurTarget = blurLimit;
                // Starting exactly at blurLimit keeps Update's below-limit test from switching the
                // blur straight off.
                blurAmount = blurLimit;
                return;
            }

            blurTarget = -1f;
        }
    }

    public virtual void EnableEffects(bool on)
    {
        effectsEnabled = on;
        blurS.gameObject.SetActive(effectsEnabled);
    }

    public virtual void Blush()
    {
        // With base 0, speed 4 and intensity 0.5, alpha swings between 0 and 0.5 about every 1.6
        // s.
        float blushAlpha = myBase + (Mathf.Sin(Time.time * mySpeed) + 1f) * 0.5f * myIntensity;
        Color color = blushMat.color;
        color.a = blushAlpha;
        blushMat.color = color;
    }
}
