/*
 * Draws touch "reaches" on a UI camera. At startup it clones a finger template ten times, gives
 * each clone its own fuzz material, and builds sixteen ray materials that each show a different
 * sixteenth of one texture. Inside a flower level, Data takes pointer input and sets per-finger
 * alpha targets and positions. Update then eases the alphas toward those targets and applies them
 * to the materials. In level 13 a garden focus runs instead: StartGardenFocus must run first to
 * find the buttons and set the beat length, after which each new music beat can recolor and
 * restart the central focus ray.
 */
using System;
using UnityEngine;

[Serializable]
public class uiReach : MonoBehaviour
{
    public uiSpeak speakS;

    public uiBorder borderS;

    public GameObject fingerO;

    public Color[] flowerColors;

    /// <summary>
    /// Copied from flowerColors.Length in CreateFingers; until then it is 0, so OnLevelWasLoaded
    /// skips recoloring.
    /// </summary>
    private int numberOfFlowers;

    public Camera uiCam;

    public Material rayMainMaterial;

    /// <summary>
    /// Must hold exactly 10 slots: CreateFingers writes indices 0 to 9, and ReachAlpha reads the
    /// 10-entry fuzzMats at every index of this array; reaches and focusses use the same indexing.
    /// </summary>
    public Transform[] fingers;

    public Transform[] reaches;

    public Material[] fuzzMats;

    public reachFocus[] focusses;

    private Transform fingerParent;

    private GameObject fingerParentO;

    private float reachAlpha;

    public float[] reachAlphas;

    private float alphaTarget;

    /// <summary>
    /// Per-finger goals, 1 or 0, written by Data; Update eases reachAlphas toward them.
    /// </summary>
    public float[] alphaTargets;

    private int numberOfTouches;

    private int oldNumberOfTouches;

    private bool oldTouching;

    private bool inFlower;

    private bigButton buttonS;

    private Material[] rayMats;

    private Color flowerColor;

    public MusicMixer mixerS;

    private reachFocus mainFocusS;

    /// <summary>
    /// Number of beats per mixer base length; StartGardenFocus divides BaseLength by it to get
    /// timeChunk.
    /// </summary>
    private int musicChunk = 12;

    /// <summary>
    /// Scale of the central garden focus; ReachFocus resets it to 3 on a new ray and grows it by 2
    /// per second.
    /// </summary>
    private float focusScale = 1f;

    private int beat;

    private int timeChunk;

    public virtual void Awake()
    {
        // Sized from the inspector-set fingers array before Start fills it, so both follow its
        // length.
        reachAlphas = new float[fingers.Length];
        alphaTargets = new float[fingers.Length];
    }

    public virtual void Start()
    {
        CreateFingers();
        CreateRaysMaterials();
    }

    public virtual void Update()
    {
        if (inFlower)
        {
            // Each frame closes deltaTime × 4 of the remaining gap, e.g. about 6.7% per frame at
            // 60 fps.
            reachAlpha = Mathf.Lerp(reachAlpha, alphaTarget, Time.deltaTime * 4f);
            for (int i = 0; i < reachAlphas.Length; i++)
            {
                reachAlphas[i] = Mathf.Lerp(reachAlphas[i], alphaTargets[i], Time.deltaTime * 4f);
            }

            ReachAlpha();
        }
        else
        {
            ReachFocus();
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        // Levels beyond the color table keep the previous flowerColor, which is still passed to
        // speakS below.
        if (level < numberOfFlowers)
        {
            flowerColor = flowerColors[level];
            ColorReach(flowerColor);
        }

        // Zeroing and applying the alphas first means fingers reactivated later start transparent;
        // ShowReach(false) then also deactivates the template.
        HideReaches();
        // Level 13 is the garden (uiSpeak treats it so); every other level counts as a flower.
        inFlower = level != 13;
        ShowReach(false);
        speakS.FlowerColor(flowerColor);
        if (inFlower)
        {
            borderS.FlowerColor(flowerColor);
        }
    }

    public virtual void CreateFingers()
    {
        fingerParent = fingerO.transform.parent;
        fingerParentO = fingerParent.gameObject;
        fuzzMats = new Material[10];
        int i = 0;
        while (i < 10)
        {
            GameObject fingerClone = (GameObject) UnityEngine.Object.Instantiate(fingerO);
            fingerClone.name = "Finger " + i;
            Transform fingerT = fingerClone.transform;
            fingers[i] = fingerT;
            fingerT.parent = fingerParent;
            // The reach starts at zero scale and stays invisible until SetReachPosition gives it a
            // size.
            Transform reachT = fingerT.FindChild("reach");
            reaches[i] = reachT;
            reachT.localScale = Vector3.zero;
            Transform fuzzT = reachT.FindChild("fuzz");
            // Renderer.material returns a per-renderer instance, so each finger's fuzz alpha can
            // be set on its own.
            fuzzMats[i] = fuzzT.GetComponent<Renderer>().material;
            reachFocus focusS = (reachFocus) fingerClone.GetComponentInChildren(typeof(reachFocus));
            focusses[i] = focusS;
            // Only the first clone starts active; ReachAlpha turns the others on as their alphas
            // rise.
            if (i > 0)
            {
                fingerClone.SetActive(false);
            }

            i++;
        }

        // The template keeps its own focus, used as the single central focus in the garden.
        mainFocusS = (reachFocus) fingerO.GetComponentInChildren(typeof(reachFocus));
        mainFocusS.HideDots();
        numberOfFlowers = flowerColors.Length;
    }

    public virtual void ColorReach(Color thisColor)
    {
        foreach (Material material in fuzzMats)
        {
            material.color = thisColor;
        }
    }

    public virtual void Data(Vector3 vectorParam, float floatParam, bool boolParam, Vector3[] fingerPos, bool[] joyOn)
    {
        int i;
        // A non-zero vectorParam means one pointer at that screen position replaces the fingerPos
        // list.
        bool joyDriven = vectorParam.magnitude > 0;
        if (joyDriven)
        {
            numberOfTouches = 1;
        }
        else
        {
            numberOfTouches = fingerPos.Length;
        }

        bool touching = boolParam;
        // Targets are recomputed only when the touch count or touching state changes, or whenever
        // joyOn has entries.
        if (numberOfTouches != oldNumberOfTouches || oldTouching != touching ||
            joyOn.Length > 0)
        {
            oldNumberOfTouches = numberOfTouches;
            oldTouching = touching;
            i = 0;
            while (i < fingers.Length)
            {
                // The first numberOfTouches fingers show by default; a joyOn entry overrides this,
                // and not touching forces all off. Example: 3 touches, empty joyOn and touching
                // give targets 1, 1, 1, 0, and so on.
                bool joysOn = i < numberOfTouches;
                if (i < joyOn.Length)
                {
                    joysOn = joyOn[i];
                }

                if (!boolParam)
                {
                    joysOn = false;
                }

                if (joysOn)
                {
                    alphaTargets[i] = 1f;
                    i++;
                    continue;
                }

                alphaTargets[i] = 0;
                i++;
            }
        }

        if (boolParam)
        {
            if (joyDriven)
            {
                SetReachPosition(0, vectorParam, floatParam);
            }
            else
            {
                i = 0;
                while (i < numberOfTouches)
                {
                    bool joysOn_2 = true;
                    // A non-empty joyOn must hold at least numberOfTouches entries, since it is
                    // indexed by each touch.
                    if (joyOn.Length > 0)
                    {
                        joysOn_2 = joyOn[i];
                    }

                    if (joysOn_2)
                    {
                        // The Vector3 converts to SetReachPosition's Vector2, dropping z.
                        SetReachPosition(i, fingerPos[i], floatParam);
                    }

                    i++;
                }
            }
        }

        if (boolParam)
        {
            alphaTarget = 1f;
            return;
        }

        alphaTarget = 0;
    }

    public virtual void ShowReach(bool on)
    {
        int i = 0;
        while (i < fingers.Length)
        {
            fingers[i].gameObject.SetActive(on);
            i++;
        }

        fingerO.SetActive(on);
    }

    public virtual void HideReaches()
    {
        reachAlpha = 0;
        alphaTarget = 0;
        for (int i = 0; i < reachAlphas.Length; i++)
        {
            reachAlphas[i] = 0;
        }

        ReachAlpha();
    }

    public virtual void ReachAlpha()
    {
        int i = 0;
        while (i < fingers.Length)
        {
            // Fingers at or below 0.01 alpha are deactivated rather than drawn fully transparent.
            bool visible = reachAlphas[i] > 0.01f;
            fingers[i].gameObject.SetActive(visible);
            Color color = rayMats[i].color;
            color.a = reachAlphas[i];
            rayMats[i].color = color;
            color = fuzzMats[i].color;
            color.a = reachAlphas[i];
            fuzzMats[i].color = color;
            i++;
        }
    }

    public virtual void SetReachPosition(int ID, Vector2 posiV, float scale)
    {
        // The screen pixel position is projected to world space one unit in front of uiCam.
        fingers[ID].position = uiCam.ScreenToWorldPoint(new Vector3(posiV.x, posiV.y, 1));
        reaches[ID].localScale = new Vector3(scale, scale, scale);
        focusses[ID].FocusGrow(scale * 2f, true);
    }

    public virtual void CreateRaysMaterials()
    {
        rayMats = new Material[16];
        float materialID = 0;
        for (int i = 0; i < rayMats.Length; i++)
        {
            rayMats[i] = (Material) UnityEngine.Object.Instantiate(rayMainMaterial);
            // Each copy shows a different horizontal sixteenth of the texture: material 3 gets
            // offset 3 × 0.0625 = 0.1875.
            rayMats[i].mainTextureOffset = new Vector2(materialID * 0.0625f, 0);
            materialID += 1f;
        }
    }

    public virtual void SetRayMaterial(int fingerID, int materialID)
    {
        // A negative id targets the garden's central focus instead of a finger.
        if (fingerID < 0)
        {
            mainFocusS.SetMaterial(rayMats[materialID]);
            return;
        }

        focusses[fingerID].SetMaterial(rayMats[materialID]);
    }

    public virtual Material[] ShuffleArray(Material[] array)
    {
        // The array is shuffled in place and also returned.
        for (int index = array.Length - 1; index > 0; index--)
        {
            // Fisher–Yates style: walks from the end toward the front, swapping each slot with a
            // random one picked by scaling Random.value by index + 1.
            int swapIndex = (int) Mathf.Floor(UnityEngine.Random.value * (index + 1));
            Material temp = array[index];
            array[index] = array[swapIndex];
            array[swapIndex] = temp;
        }

        return array;
    }

    public virtual void StartGardenFocus()
    {
        // Without this object buttonS stays null and ReachFocus never starts a new ray.
        GameObject buttonsO = GameObject.Find("/Buttons");
        if (buttonsO)
        {
            buttonS = (bigButton) buttonsO.GetComponent(typeof(bigButton));
        }
        else
        {
            Debug.Log("uiReach couldn't find garden Buttons");
        }

        fingerParentO.SetActive(true);
        fingerO.SetActive(true);
        rayMainMaterial.color = new Color(1, 1, 1, 0);
        fingerO.transform.position = uiCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 1));
        // Integer division: a base length of 2400 gives timeChunk 200, so MusicTime fires 12 times
        // per base length.
        timeChunk = mixerS.BaseLength() / musicChunk;
        beat = 0;
    }

    public virtual void StopGardenFocus()
    {
        ShowReach(false);
        rayMainMaterial.color = new Color(1, 1, 1, 0);
        // Shuffling before the loop gives each finger focus a random slice of the ray texture.
        ShuffleArray(rayMats);
        foreach (Material rayMat in rayMats)
        {
            rayMat.color = new Color(1, 1, 1, 0);
        }

        int focusCount = focusses.Length;
        // Pairs each focus index with the same material index, so focusses may hold at most 16
        // entries.
        for (int index = 0; index < focusCount; index++)
        {
            SetRayMaterial(index, index);
        }
    }

    public virtual void ReachFocus()
    {
        if (MusicTime() && buttonS)
        {
            int selectedID = buttonS.GetFrameSelected();
            // The selected id indexes flowerColors, so it must be below that array's length; 0 or
            // less starts no ray.
            if (selectedID > 0)
            {
                int id = UnityEngine.Random.Range(0, rayMats.Length);
                Material rayMat = rayMats[id];
                SetRayMaterial(-1, id);
                rayMat.color = flowerColors[selectedID];
                float newAlpha = 1;
                Color newRayColor = rayMat.color;
                newRayColor.a = newAlpha;
                rayMat.color = newRayColor;
                focusScale = 3f;
            }
        }

        // Growth runs every frame, e.g. 0.5 s after a new ray the scale is 3 + 1 = 4.
        focusScale += Time.deltaTime * 2f;
        mainFocusS.FocusGrow(focusScale, false);
    }

    public virtual bool MusicTime()
    {
        float musicTime = mixerS.BaseTime();
        // Float division: time 450 with chunk 200 gives beat 2. The method returns true only on
        // the first call after the beat number changes.
        int beatNumber = (int) Mathf.Max(musicTime / timeChunk, 0);
        if (beatNumber != beat)
        {
            beat = beatNumber;
            return true;
        }

        return false;
    }
}
