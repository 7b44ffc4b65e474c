/*
 * Drives the main camera from a three-part view vector: x is field of view, y the camera's local z
 * position, and z the fog start distance, all applied by SetView. Shape chooses a preset from
 * viewV, and Update eases toward it. Arousal raises the target and starts stepped jumps toward it.
 * Climax starts a roll in a random direction after a 3 second delay.
 */
using System;
using UnityEngine;

[Serializable]
public class view : MonoBehaviour
{
    public Vector3[] viewV;

    private Camera myCam;

    private Transform camT;

    private Vector3 targetView;

    private Vector3 currentView;

    private bool changeView;

    private bool shockView;

    private float shockTime;

    private bool climax;

    private float spinTime;

    private float spinSpeed;

    private float spin;

    private int currentStage;

    public virtual void Start()
    {
        myCam = Camera.main;
        camT = myCam.transform;
        targetView = viewV[0];
        currentView = targetView;
        SetView(currentView);
    }

    public virtual void Update()
    {
        if (changeView)
        {
            ChangeView();
        }
        else
        {
            if (shockView && !(Time.time <= shockTime))
            {
                ShockView();
                shockTime = Time.time + 0.15f;
            }
        }
        if (climax)
            SpinCamera();
    }

    public virtual void Shape(int stage)
    {
        currentStage = stage;
        // stage must be a valid index into viewV.
        targetView = viewV[stage];
        changeView = true;
    }

    public virtual void ChangeView()
    {
        // Each frame covers a Time.deltaTime share of the remaining gap, so at 60 fps it closes
        // about 1/60 of the gap per frame and slows as it nears the target.
        currentView = Vector3.Lerp(currentView, targetView, Time.deltaTime);
        SetView(currentView);
        if (!(Vector3.Distance(currentView, targetView) >= 0.1f))
            changeView = false;
    }

    public virtual void ShockView()
    {
        currentView.x += 5;
        currentView.y += 2;
        currentView.z -= 2;
        SetView(currentView);
        // Each step adds 5 to field of view. For example, going from 60 toward 75 gives 65, 70,
        // then 75, and the steps stop there.
        if (!(currentView.x < targetView.x))
            shockView = false;
    }

    public virtual void SetView(Vector3 viewVector)
    {
        myCam.fieldOfView = viewVector.x;
        Vector3 localPosition = camT.localPosition;
        localPosition.z = viewVector.y;
        camT.localPosition = localPosition;
        RenderSettings.fogStartDistance = viewVector.z;
    }

    public virtual void SpinCamera()
    {
        if (!(Time.time <= spinTime))
        {
            // The roll rate eases toward spinSpeed × deltaTime degrees per frame, so the spin
            // builds up gradually. spin is not reset when climax ends.
            spin = Mathf.Lerp(spin, spinSpeed * Time.deltaTime, Time.deltaTime * 0.25f);
            camT.Rotate(new Vector3(0, 0, spin));
        }
    }

    public virtual void Arousal(bool on)
    {
        if (on)
        {
            targetView.x += 15;
            targetView.y += 10;
            targetView.z -= 5;
            shockView = true;
        }
        else
        {
            targetView = viewV[currentStage];
            changeView = true;
            shockView = false;
        }
    }

    public virtual void Climax(bool on)
    {
        spinTime = Time.time + 3f;
        spinSpeed = UnityEngine.Random.Range(10f, 30f);
        // The sign is a coin flip, so the roll goes clockwise or counter-clockwise with equal
        // odds.
        if (!(UnityEngine.Random.value >= 0.5f))
            spinSpeed *= -1f;
        climax = on;
    }
}
