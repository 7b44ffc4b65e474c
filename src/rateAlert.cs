/*
 * Pops up one of the rating renderers. StartRate shows the chosen one at the origin with zero
 * scale, and Update grows it until it reaches maxZoom. It then moves to its local origin at unit
 * scale and is hidden. The Cancel coroutine started with each rating hides everything after five
 * seconds, and loading a level resets the state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class rateAlert : MonoBehaviour
{
    public Renderer[] ratesR;
    private Transform rateT;
    private bool zooming;
    private bool sliding;
    private float maxZoom;
    private float rateScale;
    private float slideFactor;
    private Vector3 startPos;
    private Vector3 startScale;
    private bool failed;

    public rateAlert()
    {
        maxZoom = 7f;
    }

    public virtual void Start()
    {
        HideAll();
    }

    public virtual void OnLevelWasLoaded()
    {
        failed = false;
        HideAll();
        zooming = false;
        sliding = false;
    }

    public virtual void Update()
    {
        if (zooming)
        {
            StartCoroutine(Zoom());
        }
        else if (sliding)
        {
            Slide();
        }
    }

    public virtual void StartRate(int newRate)
    {
        StopAllCoroutines();
        // Rate 0 counts as a failure, which adds a half-second pause before the slide.
        failed = newRate == 0;
        HideAll();
        ratesR[newRate].enabled = true;
        rateT = ratesR[newRate].transform;
        rateT.position = Vector3.zero;
        rateT.localScale = Vector3.zero;
        rateScale = 0f;
        zooming = true;
        sliding = false;
        StartCoroutine(Cancel(5f));
    }

    public virtual void HideAll()
    {
        foreach (Renderer r in ratesR)
        {
            r.enabled = false;
        }
    }

    public virtual IEnumerator Zoom()
    {
        rateT.localScale = Vector3.one * rateScale;
        // Scale grows by 10 per second, so reaching maxZoom 7 takes about 0.7 seconds.
        rateScale += Time.deltaTime * 10f;
        if (!(rateScale < maxZoom))
        {
            startPos = rateT.localPosition;
            startScale = rateT.localScale;
            slideFactor = 0f;
            zooming = false;
            if (failed)
            {
                yield return new WaitForSeconds(0.5f);
            }
            sliding = true;
        }
    }

    public virtual void Slide()
    {
        rateT.localPosition = Vector3.Lerp(startPos, Vector3.zero, slideFactor);
        rateT.localScale = Vector3.Lerp(startScale, Vector3.one, slideFactor);
        // The slide takes about one second, and at its end the renderer is hidden.
        slideFactor += Time.deltaTime * 1f;
        if (!(slideFactor < 1f))
        {
            sliding = false;
            rateT.renderer.enabled = false;
        }
    }

    public virtual IEnumerator Cancel(float timeOut)
    {
        yield return new WaitForSeconds(timeOut);
        HideAll();
        zooming = false;
        sliding = false;
    }
}
