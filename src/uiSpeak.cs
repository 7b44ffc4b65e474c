/*
 * Shows spoken phrases as one text mesh that fades in, lingers and fades out. The text drifts
 * upward in the garden and grows elsewhere, and when it is done the registered speaker is told. It
 * also tints a set of UI materials: level loads choose blank and shade colors, and ArousalIs and
 * DelightStepIs blend between them, the flower color and white. Init must run before any phrase is
 * shown, since it fetches the text material and mesh.
 */
using System;
using UnityEngine;

[Serializable]
public class uiSpeak : MonoBehaviour
{
    private speakInterface speakS;

    public Renderer textR;

    private Material textMat;

    private Transform textT;

    private TextMesh textM;

    public Material[] uiMats;

    public Material blushMat;

    private Color brightColor = new Color(0.9803922f, 0.972549f, 0.9529412f);

    /// <summary>
    /// Color times float scales alpha too, so this color has alpha 0.7.
    /// </summary>
    private Color darkColor = new Color(0.654902f, 0.6078432f, 0.4745098f) * 0.7f;

    private Color blankColor;

    private Color shadeColor;

    private bool speaking;

    private float fontSize;

    private bool fading;

    private bool inGarden;

    private float step;

    private float alphaFactor;

    private float pos;

    private float alphaTarget;

    private Color textColor;

    private Color uiColor;

    private Color flowerColor;

    private bool speakPref;

    private bool hinting;

    private Color intensityColor;

    private float intensityFactor;

    private float lingerTime;

    public virtual void Start()
    {
        textT = textR.transform;
    }

    public virtual void Update()
    {
        if (fading)
        {
            Fade();
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        // In the garden text is always shown, whatever the saved text preference.
        inGarden = level == 13;
        if (inGarden)
        {
            textColor = darkColor;
            uiColor = darkColor;
            uiColor.a = 0.3f;
            SetUiColor();
            speaking = true;
            textT.localScale = Vector3.one;
        }
        else
        {
            hinting = false;
            speaking = speakPref;
            // Level 12 blanks to whatever flowerColor was last passed to FlowerColor; other levels
            // above 9 use bright for both; lower levels shade with dark.
            if (level == 12)
            {
                blankColor = flowerColor;
                shadeColor = brightColor;
            }
            else if (level > 9)
            {
                blankColor = brightColor;
                shadeColor = brightColor;
            }
            else
            {
                blankColor = brightColor;
                shadeColor = darkColor;
            }

            blankColor.a = 0.6f;
            shadeColor.a = 0.15f;
            intensityColor = Color.white;
        }

        textT.localPosition = Vector3.zero;
    }

    public virtual void Init(bool on)
    {
        textMat = textR.material;
        textM = (TextMesh) textR.GetComponent(typeof(TextMesh));
        fontSize = textM.characterSize * 2f;
        speakPref = on;
        speaking = speakPref;
        textM.text = string.Empty;
    }

    public virtual void SpeakText(string phrase, speakInterface speakScript)
    {
        speakS = speakScript;
        if (speaking)
        {
            SpeakText(phrase);
        }
    }

    public virtual void SpeakText(string phrase)
    {
        // A new phrase is dropped while another is still fading, whereas SpeakTextImmediately
        // replaces it. An empty phrase clears the text without fading.
        if (!fading)
        {
            textM.text = phrase;
            if (!string.IsNullOrEmpty(phrase))
            {
                StartFading();
            }
        }
    }

    public virtual void SpeakTextImmediately(string phrase)
    {
        textM.text = phrase;
        if (!string.IsNullOrEmpty(phrase))
        {
            StartFading();
        }
    }

    public virtual void StartFading()
    {
        step = 0.6f;
        // Each phrase peaks at a random alpha between 0.2 and 0.4.
        alphaTarget = UnityEngine.Random.Range(0.2f, 0.4f);
        alphaFactor = 0;
        SetAlpha();
        pos = 0;
        SetPos();
        fading = true;
        lingerTime = 0;
    }

    public virtual void Fade()
    {
        if (Time.time > lingerTime)
        {
            alphaFactor = Mathf.Clamp01(alphaFactor + step * Time.deltaTime);
            SetAlpha();
        }

        if (alphaFactor >= 1)
        {
            // Fading in takes about 1 / 0.6 ≈ 1.7 s; then the step flips to -1.2, alpha holds for
            // 1 s, and fading out takes about 0.8 s. Setting 0.999 keeps this branch from running
            // again.
            step *= -2f;
            lingerTime = Time.time + 1f;
            alphaFactor = 0.999f;
        }
        else if (alphaFactor <= 0)
        {
            fading = false;
            if (speakS)
            {
                speakS.DoneSpeaking();
            }
        }

        // The drift runs through the whole fade at one fontSize, twice the character size, per
        // second.
        pos += fontSize * Time.deltaTime;
        SetPos();
    }

    public virtual void SetAlpha()
    {
        textColor.a = Mathf.Lerp(0, alphaTarget, alphaFactor);
        textMat.color = textColor;
    }

    public virtual void SetPos()
    {
        // Garden speech moves up; hints and flower text scale from 0.5 instead.
        if (inGarden && !hinting)
        {
            textT.localPosition = new Vector3(0, pos, 0);
            return;
        }

        float textScale = 0.5f + pos;
        textT.localScale = new Vector3(textScale, textScale, textScale);
    }

    public virtual void DelightStepIs(float delightStep)
    {
        // A delightStep of 0.25 gives 0.5; 0.5 or more saturates at 1.
        intensityFactor = Mathf.Clamp01(delightStep * 2f);
    }

    public virtual void ArousalIs(float thisArousal)
    {
        bool full = thisArousal >= 1;
        if (full)
        {
            intensityFactor = 0;
        }

        textColor = Color.Lerp(flowerColor, blankColor, thisArousal);
        // At arousal 0.5 with no intensity, the target lies halfway between shade and blank, with
        // alpha 0.375.
        Color targetColor = Color.Lerp(Color.Lerp(shadeColor, blankColor, thisArousal), intensityColor, intensityFactor);
        if (full)
        {
            uiColor = targetColor;
        }
        else
        {
            // Below full arousal the UI eases toward the target by 10 × deltaTime per frame; at
            // full arousal it snaps.
            uiColor = Color.Lerp(uiColor, targetColor, Time.deltaTime * 10f);
        }

        SetUiColor();
    }

    public virtual void SetUiColor()
    {
        foreach (Material material in uiMats)
        {
            material.color = uiColor;
        }

        blushMat.color = flowerColor;
    }

    public virtual void HideUIColor()
    {
        uiColor.a = 0;
        SetUiColor();
    }

    public virtual void FadeUI(float thisAlpha)
    {
        // A thisAlpha of 0 gives the garden's 0.3, and 1 gives 0.
        uiColor.a = Mathf.Lerp(0.3f, 0, thisAlpha);
        SetUiColor();
    }

    public virtual void FlowerColor(Color thisColor)
    {
        flowerColor = thisColor;
    }

    public virtual void InitHintText()
    {
        pos = 0;
        SetPos();
        textColor = brightColor;
        // Makes SetPos scale the text even in the garden.
        hinting = true;
    }
}
