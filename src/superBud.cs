/*
 * Shows or hides a special bud: type 0 deactivates the object, type 1 shows only the cold renderer
 * and type 2 only the hot one.
 */
using System;
using UnityEngine;

[Serializable]
public class superBud : MonoBehaviour
{
    public Renderer coldR;
    public Renderer hotR;
    public Color flowerColor;
    private float maxPos;
    private bool on;
    private float turnSpeed;

    public superBud()
    {
        maxPos = 2f;
    }

    public virtual void Update()
    {
    }

    public virtual void Init(int superType)
    {
        on = superType != 0;
        gameObject.SetActive(on);
        if (on)
        {
            coldR.enabled = superType == 1;
            hotR.enabled = superType == 2;
        }
    }
}
