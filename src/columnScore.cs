/*
 * Draws each flower's progress as a column whose local z scale is its stored value times
 * sizeFactor, capped at maxColumnsSize. On a new score, Data adds a zero-height copy on top of the
 * scored column and returns the grown state with completion flags. Timer, called afterwards with a
 * 0..1 factor, stretches that segment toward scaleTarget and can move the camera with it.
 */
using System;
using UnityEngine;

[Serializable]
public class columnScore : MonoBehaviour
{
    public Transform[] columnsT;
    public cameraMotion camMotionS;
    public frameDomes domesS;
    private float sizeFactor;
    private float growFactor;
    private float maxColumnsSize;
    private int flowerID;
    private float myDelight;
    private Transform partT;
    private float scaleTarget;
    public Transform thisColumnT;

    public columnScore()
    {
        sizeFactor = 0.5f;
        growFactor = 0.2f;
        maxColumnsSize = 13f;
    }

    public virtual float[] Data(int thisID, float flowerState, float thisDelight, bool newScore, float[] flowers)
    {
        flowerID = thisID;
        myDelight = thisDelight;
        for (int index = 1; index < columnsT.Length; index++)
        {
            Transform columnT = columnsT[index];
            // Example: a stored value of 10 gives height 5, while a value of 30 gives 15, which is
            // capped to 13.
            float height = flowers[index] * sizeFactor;
            float columnHeight = Mathf.Min(height, maxColumnsSize);
            if (!(height > 0))
            {
                // A zero or negative value keeps a tiny nonzero scale and hides the column's
                // renderers, including those on inactive children.
                columnHeight = 0.0001f;
                foreach (Renderer r in columnT.GetComponentsInChildren<Renderer>(true))
                {
                    r.enabled = false;
                }
            }
            columnT.localScale = new Vector3(1f, 1f, columnHeight);
            ColorDome(index, columnHeight);
        }
        float newState = -1f;
        bool complete = false;
        // Growth stops once the state reaches maxColumnsSize / sizeFactor, which is 26 with the
        // defaults; newState then stays -1.
        if (newScore && !(flowerState >= maxColumnsSize / sizeFactor))
        {
            // Example: delight 20 with growFactor 0.2 adds 4 to the state, which is 2 units of
            // column height.
            float growth = myDelight * growFactor;
            newState = flowerState + growth;
            thisColumnT = columnsT[flowerID];
            GameObject partO = (GameObject)UnityEngine.Object.Instantiate(thisColumnT.gameObject, thisColumnT.position, thisColumnT.rotation);
            partT = partO.transform;
            partT.parent = thisColumnT.parent;
            float z = thisColumnT.localScale.z;
            partT.localPosition = new Vector3(thisColumnT.localPosition.x, thisColumnT.localPosition.y, z);
            partT.localScale = new Vector3(1f, 1f, 0f);
            partO.renderer.material.mainTextureOffset = new Vector2(0f, -0.01f);
            foreach (Renderer r in partT.GetComponentsInChildren<Renderer>(true))
            {
                r.enabled = true;
            }
            // The clamp keeps the segment from taking the column past maxColumnsSize.
            scaleTarget = Mathf.Min(growth * sizeFactor, maxColumnsSize - z);
            complete = ColorDome(flowerID, newState * sizeFactor);
        }
        float serviceComplete = 1f;
        // serviceComplete stays 1 only when every other flower is already full; the scored flower
        // is left out here and is judged by newlyComplete.
        for (int i = 1; i < flowers.Length; i++)
        {
            if (i != flowerID)
            {
                if (!(flowers[i] >= maxColumnsSize / sizeFactor))
                {
                    serviceComplete = 0f;
                }
            }
        }
        float newlyComplete = 0f;
        if (complete)
        {
            newlyComplete = 1f;
        }
        return new float[3] 
        { 
            newState, 
            serviceComplete, 
            newlyComplete 
        };
    }

    public virtual bool ColorDome(int columnID, float columnSize)
    {
        bool complete = !(columnSize / maxColumnsSize < 1f);
        if (complete)
        {
            domesS.ColumnComplete(columnID);
        }
        return complete;
    }

    public virtual void Timer(float factor, bool moveCam)
    {
        if (partT && partT != null)
        {
            float partHeight = Mathf.Lerp(0f, scaleTarget, factor);
            partT.localScale = new Vector3(1f, 1f, partHeight);
            if (moveCam)
            {
                camMotionS.RiseWithColumn(partT.position.y, partHeight);
            }
        }
        else if (moveCam)
        {
            camMotionS.RiseWithColumn(0f, 0f);
        }
    }
}
