/*
 * Eases each petal material's texture offset and tint toward targets every frame. Go sizes the
 * per-petal arrays from the petals component's materials and must run before the other members.
 * Open, Arousal, TouchBud, Climax and MusicTime set targets or flags, and OpenPetals, run from
 * Update, moves current values toward them and writes the materials. Once a second the mean
 * opening is stored for GetFlowerOpen.
 */
using System;
using UnityEngine;

[Serializable]
public class openNode : MonoBehaviour
{
  public Color flowerColor;
  public Color nextFlowerColor;
  private Material[] myMaterials;
  private int numberOfPetals;
  private float[] targetX;
  private float[] currentX;
  private float[] targetY;
  private float[] currentY;
  private float[] highlightTarget;
  private float[] highlightCurrent;
  private float[] touchFactor;
  private float[] touchCurrent;
  private float[] touchTarget;
  private float petalPulse;
  private bool pulseToggle;
  private bool climaxFull;
  private Color[] petalColors;
  private int rainbowCount;
  public Color[] rainbowColors;
  private float arousal;
  private int stage;
  private float arousalTime;
  private float flowerOpen;

  public openNode()
  {
  }

  public virtual void Update()
  {
    this.OpenPetals();
    if (Time.time <= this.arousalTime)
      return;
    this.CalculateArousal();
    this.arousalTime = Time.time + 1f;
  }

  public virtual void CalculateArousal()
  {
    float sum = 0.0f;
    foreach (float x in this.currentX)
      sum += x;
    // This is the mean of currentX; with zero petals it is 0/0, which is NaN.
    this.flowerOpen = sum / (float) this.numberOfPetals;
  }

  public virtual void Go()
  {
    this.myMaterials = this.GetComponent<petals>().myMaterials;
    this.numberOfPetals = this.myMaterials.Length;
    this.petalColors = new Color[this.numberOfPetals];
    this.targetX = new float[this.numberOfPetals];
    this.currentX = new float[this.numberOfPetals];
    this.targetY = new float[this.numberOfPetals];
    this.currentY = new float[this.numberOfPetals];
    this.highlightTarget = new float[this.numberOfPetals];
    this.highlightCurrent = new float[this.numberOfPetals];
    this.touchFactor = new float[this.numberOfPetals];
    this.touchCurrent = new float[this.numberOfPetals];
    this.touchTarget = new float[this.numberOfPetals];
    for (int index = 0; index < this.numberOfPetals; ++index)
      this.currentY[index] = -0.125f;
  }

  public virtual void Climax(bool on)
  {
    this.climaxFull = on;
    if (!this.climaxFull)
      return;
    // Clearing the highlight targets lets existing highlights fade back to white.
    for (int index = 0; index < this.highlightTarget.Length; ++index)
      this.highlightTarget[index] = 0.0f;
  }

  public virtual void Open(Vector3 parameters)
  {
    // x is truncated to the petal index and y is the factor; z is ignored.
    int id = (int) parameters.x;
    float factor = parameters.y;
    this.Open(id, factor);
  }

  public virtual void Open(int ID, float factor)
  {
    if (ID >= 0)
    {
      this.targetX[ID] = factor;
      // A fully opened petal also drops its Y target to -0.5, while anything less keeps -0.125.
      if (factor >= 1.0f)
        this.targetY[ID] = -0.5f;
      else
        this.targetY[ID] = -0.125f;
    }
    else
    {
      // A negative ID moves every petal's Y target. Lerp clamps factor, so 0.5 gives -0.625 and
      // values past 1 give -0.75.
      float allY = Mathf.Lerp(-0.5f, -0.75f, factor);
      for (int index = 0; index < this.numberOfPetals; ++index)
        this.targetY[index] = allY;
    }
  }

  public virtual void OpenPetals()
  {
    float speed = Time.deltaTime;
    float fadeSpeed = Time.deltaTime * 5f;
    if (this.rainbowColors.Length > 0)
      fadeSpeed *= 0.1f;
    float touchSpeed = Time.deltaTime * 0.5f;
    float touchDecay = Time.deltaTime * 4f;
    // The Y endpoints are read only when the petal is moving, and that case always assigns them
    // first.
    float fromY = 0.0f;
    float toY = 0.0f;
    for (int index = 0; index < this.numberOfPetals; ++index)
    {
      float fromX = this.currentX[index];
      float toX = this.targetX[index];
      bool moving = fromX != toX;
      bool aroused = this.stage == 0;
      if (aroused)
        aroused = this.arousal > 0.8f;
      if (moving || aroused)
      {
        fromY = this.currentY[index];
        if (aroused)
          toY = Mathf.Lerp(0.0f, 0.125f, Mathf.Clamp01(this.arousal - 0.8f) * 5f);
        else
          toY = this.targetY[index];
      }
      float touch = this.touchFactor[index];
      float touchOffset;
      // TouchBud sets touchFactor to pi, and it falls by 4 per second. The sine therefore dips to
      // -0.05 and back over about 0.8 s, and touchCurrent follows it at half the frame time.
      if (touch > 0.0f)
      {
        touchOffset = Mathf.Sin(touch) * -0.05f;
        this.touchFactor[index] = touch - touchDecay;
      }
      else
        touchOffset = 0.0f;
      this.touchTarget[index] = touchOffset;
      float touchNow = Mathf.Lerp(this.touchCurrent[index], touchOffset, touchSpeed);
      this.touchCurrent[index] = touchNow;
      // The offset, including the pulse and touch terms, reaches the material only on frames where
      // currentX still differs from targetX.
      if (moving)
      {
        float newX = Mathf.Lerp(fromX, toX, speed);
        this.currentX[index] = newX;
        float newY = Mathf.Lerp(fromY, toY, speed);
        this.currentY[index] = newY;
        float offsetX = Mathf.Lerp(0.0f, -0.5f, newX) + this.petalPulse + touchNow;
        this.myMaterials[index].mainTextureOffset = new Vector2(offsetX, newY);
      }
      float highlightGoal = this.highlightTarget[index];
      float highlightNow = Mathf.Lerp(this.highlightCurrent[index], highlightGoal, speed);
      this.highlightCurrent[index] = highlightNow;
      // The highlight goal decays by fadeSpeed each frame, 5 per second or 0.5 with rainbow
      // colors. The current value trails it and tints from white toward the petal color.
      this.highlightTarget[index] = Mathf.Max(0.0f, highlightGoal - fadeSpeed);
      this.myMaterials[index].color = Color.Lerp(Color.white, this.petalColors[index], highlightNow);
    }
  }

  public virtual void MusicTime(bool chunk)
  {
    // Chunk calls alternate the pulse goal between -0.03 and 0, and other calls ease it back
    // toward 0.
    float pulse = 0.0f;
    if (chunk)
    {
      if (this.pulseToggle)
        pulse = 0.0f;
      else
        pulse = -0.03f;
      this.pulseToggle = !this.pulseToggle;
    }
    this.petalPulse = Mathf.Lerp(this.petalPulse, pulse, Time.deltaTime * 2f);
  }

  public virtual void TouchBud(int ID)
  {
    if (this.climaxFull)
      return;
    // With any rainbow colors, ID indexes that array, so it needs an entry for each touched petal.
    if (this.rainbowColors.Length > 0)
      this.petalColors[ID] = this.rainbowColors[ID];
    else
      this.petalColors[ID] = this.flowerColor;
    this.highlightTarget[ID] = 1f;
    this.touchFactor[ID] = 3.141593f;
  }

  public virtual float GetFlowerOpen()
  {
    return this.flowerOpen;
  }

  public virtual void Arousal(bool on)
  {
    // Only switching on has an effect: every petal's X target becomes fully open, and the Y
    // targets are left as they are.
    if (!on)
      return;
    for (int index = 0; index < this.targetX.Length; ++index)
      this.targetX[index] = 1f;
  }

  public virtual void ArousalIs(float allArousal)
  {
    this.arousal = allArousal;
  }

  public virtual void StageSet(int currentStage)
  {
    this.stage = currentStage;
  }
}
