/*
 * Sets up and animates the heart shown after a rating. SetRate picks a quarter of the heart
 * texture from the rating and climax time, then tints it with the flower's color. Timer slides the
 * camera-attached score display down while fading the garden and scaling the heart along
 * heartCurve.
 */
using System;
using UnityEngine;

[Serializable]
public class kissScore : MonoBehaviour
{
    public fadeGarden fadeS;
    public Transform camRateScoreT;
    public Transform heartT;
    public AnimationCurve heartCurve;
    public Color[] flowerColors;
    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 startScale;
    private Vector3 endScale;
    private Vector3 heartPos;
    private Vector3 heartRot;

    public kissScore()
    {
        startPos = new Vector3(0f, 2f, 4f);
        endPos = new Vector3(0f, 0f, 4f);
        startScale = new Vector3(1f, 1f, 1f);
        endScale = new Vector3(1.6f, 1.6f, 1.6f);
        heartPos = new Vector3(0f, 0f, 2.5f);
        heartRot = new Vector3(90f, 0f, 0f);
    }

    public virtual void SetRate(int newRate, float climaxTime, int flowerID)
    {
        Vector2 heartOffset = Vector2.zero;
        // Example: rate 0 gives (0.5, 0); otherwise more than 60 seconds gives (0.5, 0.5), more
        // than 30 gives (0, 0.5), and 30 or less leaves (0, 0).
        if (newRate < 1)
        {
            heartOffset = new Vector2(0.5f, 0f);
        }
        else if (!(climaxTime <= 60f))
        {
            heartOffset = new Vector2(0.5f, 0.5f);
        }
        else if (!(climaxTime <= 30f))
        {
            heartOffset = new Vector2(0f, 0.5f);
        }
        ((Renderer)heartT.GetComponentInChildren(typeof(Renderer))).material.mainTextureOffset = heartOffset;
        // Flower ID 0 keeps the heart's existing color.
        if (flowerID > 0)
        {
            ((Renderer)heartT.GetComponentInChildren(typeof(Renderer))).material.color = flowerColors[flowerID];
        }
    }

    public virtual void Timer(float rateFactor, float heartFactor, bool heartOn)
    {
        camRateScoreT.localPosition = Vector3.Lerp(startPos, endPos, heartFactor);
        fadeS.Fade(heartFactor, true);
        if (heartOn)
        {
            // The heart is reparented and placed on every call with heartOn, so it stays fixed in
            // front of the score display.
            heartT.parent = camRateScoreT;
            heartT.localPosition = heartPos;
            heartT.localEulerAngles = heartRot;
            float t = heartCurve.Evaluate(rateFactor);
            heartT.localScale = Vector3.Lerp(startScale, endScale, t);
        }
    }

    public virtual Color GetFlowerColor(int flowerID)
    {
        return flowerColors[flowerID];
    }
}
