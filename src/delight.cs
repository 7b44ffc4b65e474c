/*
 * Accumulates a delight score from arousal level, touch intensity and path straightness, and
 * drives the score fill material and the uiScore display from it. Prefs sets the difficulty and
 * the high score target. DelightStart resets the score and finds the fill material and UI objects.
 * Update then calls StoreDelight about once a second until Arousal(true) stops it. Arousal and
 * Climax bracket periods of climax time, which CountClimaxTime sums, and LoseDelight zeroes the
 * score and disables the component.
 */
using System;
using UnityEngine;

[Serializable]
public class delight : MonoBehaviour
{
    public arousal arousalS;
    public arousalVector arousalVectorS;
    public respond respondS;
    public float petalFactor;
    private uiScore scoreS;
    private uiSpeak speakS;
    private float es;
    private float difficultyFactor;
    private float highScore;
    private bool arousalFull;
    private float delightTime;
    private Material scoreMat;
    private bool highScoreExceeded;
    private float matFactor;
    private int numberOfPetals;
    private float touchIntensity;
    private float climaxStart;
    private float climaxTime;

    public virtual void DelightStart()
    {
        climaxTime = 0f;
        es = 0f;
        GameObject fillO = GameObject.Find("/__UI/Score Display/Pulsing Score/ui/score_fill");
        if (fillO)
        {
            scoreMat = fillO.renderer.sharedMaterial;
            SetScoreMat(Vector2.zero);
        }
        FindUI();
        SendScore();
    }

    public virtual void Update()
    {
        // delightTime gates StoreDelight to roughly once per second, and once arousalFull is set
        // no more delight is gathered.
        if (!arousalFull && !(Time.time <= delightTime))
        {
            StoreDelight();
            delightTime = Time.time + 0.99f;
        }
        if (Application.isEditor)
        {
            DevCheat();
        }
    }

    public virtual void Prefs(int thisFactor, float rate, float flower, int petals)
    {
        numberOfPetals = petals;
        difficultyFactor = Mathf.Max(thisFactor, 15f);
        // A rate of 0 or less disables the high score by setting it to -1; otherwise, for example,
        // difficulty 15 and rate 2 give a target of 45.
        highScore = ((!(rate > 0f)) ? (-1f) : (difficultyFactor * (rate + 1f)));
        FindUI();
        if (scoreS)
        {
            scoreS.StoredDelight(flower);
        }
        else
        {
            Debug.Log("delight did not find uiScore");
        }
    }

    public virtual void StoreDelight()
    {
        float[] arousalAndTouch = arousalS.GetArousalAndTouch();
        float arousalLevel = arousalAndTouch[0];
        touchIntensity = arousalAndTouch[1];
        float straightness = arousalVectorS.GetStraightness();
        // All four factors multiply, so any zero factor, such as no touch, adds nothing this step.
        float delightStep = arousalLevel * straightness * petalFactor * touchIntensity;
        es += delightStep;
        if (speakS)
        {
            speakS.DelightStepIs(delightStep);
        }
        // The high score response fires only once, on the first step whose total passes the
        // target.
        if (!(highScore <= 0f) && !(es <= highScore) && !highScoreExceeded)
        {
            highScoreExceeded = true;
            respondS.Data(2);
        }
        // Example: es 45 with difficulty 15 gives 45 / 15 / 3 = 1, a full fill; the value is not
        // clamped here, so larger scores give values above 1.
        float fill = es / Mathf.Max(difficultyFactor, 15f) / 3f;
        if (fill != matFactor)
        {
            matFactor = fill;
            ShowScore();
        }
    }

    public virtual void ShowScore()
    {
        // matFactor 0 gives x offset 0 and 1 gives -0.5; Mathf.Lerp clamps, so values above 1 stay
        // at -0.5.
        SetScoreMat(new Vector2(Mathf.Lerp(0f, -0.5f, matFactor), 0f));
        SendScore();
    }

    public virtual void SetScoreMat(Vector2 offset)
    {
        if (scoreMat)
        {
            scoreMat.mainTextureOffset = offset;
        }
    }

    public virtual void FindUI()
    {
        GameObject uiO = GameObject.Find("/__UI");
        if (uiO)
        {
            scoreS = (uiScore)uiO.GetComponent(typeof(uiScore));
        }
        GameObject textO = GameObject.Find("/__UI/Text");
        if (textO)
        {
            speakS = (uiSpeak)textO.GetComponent(typeof(uiSpeak));
        }
    }

    public virtual void StageChange(int stageNum)
    {
        if (scoreS)
        {
            scoreS.StageChange(stageNum);
        }
        if (arousalS)
        {
            arousalS.StageIs(stageNum);
        }
    }

    public virtual void SendScore()
    {
        if (!scoreS)
        {
            FindUI();
        }
        if (scoreS)
        {
            scoreS.ShowDelight(es, difficultyFactor);
        }
    }

    public virtual void ShowClimax(float climax)
    {
        if (scoreS)
        {
            scoreS.ShowClimax(climax);
        }
    }

    public virtual void LoseDelight()
    {
        es = 0f;
        matFactor = 0f;
        ShowScore();
        enabled = false;
    }

    public virtual float GetDelight()
    {
        return es;
    }

    public virtual float GetClimaxTime()
    {
        return climaxTime;
    }

    public virtual float Arousal(bool on)
    {
        // Arousal(true) opens a climax period and Arousal(false) adds its elapsed time; Climax
        // passes the opposite flag, so Climax(true) closes a period and Climax(false) opens one.
        CountClimaxTime(on);
        arousalFull = on;
        if (scoreS)
        {
            scoreS.Arousal(on);
        }
        // Returns delight relative to difficulty; for example, 30 / 15 = 2.
        return es / difficultyFactor;
    }

    public virtual void Climax(bool on)
    {
        CountClimaxTime(!on);
        if (scoreS)
        {
            scoreS.Climax(on);
        }
    }

    public virtual void CountClimaxTime(bool on)
    {
        if (on)
        {
            climaxStart = Time.time;
        }
        else
        {
            climaxTime += Time.time - climaxStart;
        }
    }

    public virtual void DevCheat()
    {
        if (Input.GetKeyDown("e"))
        {
            es += 5f;
        }
    }
}
