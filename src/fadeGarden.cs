/*
 * Manages the garden's two overlays. Start shows the bright one opaque, FadeStart(true) clears it
 * at 0.5 per second, and Fade sets it directly. FadeOut shows the dark one and, after a 0.5 s
 * pause, raises its alpha by 0.5 per second in Update. At full opacity, loadS.EnterFlower runs and
 * this object deactivates.
 */
using UnityEngine;

public class fadeGarden : MonoBehaviour{
	public flowerLoader loadS;
	public Renderer darkR;
	private Material darkMat;
	public Renderer brightR;
	private Material brightMat;
	private bool startFade;
	private float darkAlpha;
	private float brightAlpha;
	private bool endFade;
	private float endTime;
	public virtual void Start (){
		brightMat = brightR.material;
		brightAlpha = 1;
		brightR.enabled = true;
		FadeBright();
		darkMat = darkR.material;
		darkAlpha = 0;
		startFade = false;
	}
	public virtual void Update (){
		if (startFade) {
			StartFade();
		}
		if (endFade) {
			EndFade();
		}
	}
	public virtual void StartFade (){
		brightAlpha -= Time.deltaTime * 0.5f;
		if (brightAlpha <= 0) {
			startFade = false;
			// Once clear, the renderer is switched off rather than drawn at zero alpha.
			brightR.enabled = false;
		} else {
			FadeBright();
		}
	}
	public virtual void FadeDark (){
		var  dA = Mathf.Clamp01(darkAlpha);
		var  darkColor = darkMat.color;
		darkColor.a = dA;
		darkMat.color = darkColor;
	}
	public virtual void FadeBright (){
		var  bA = Mathf.Clamp01(brightAlpha);
		var  brightColor = brightMat.color;
		brightColor.a = bA;
		brightMat.color = brightColor;
	}
	public virtual void FadeStart (bool on){
		startFade = on;
	}
	public virtual void Fade (float factor, bool on){
		brightR.enabled = on;
		brightAlpha = factor;
		FadeBright();
	}
	public virtual void FadeOut (bool on){
		darkR.enabled = true;
		endTime = Time.time + 0.5f;
		endFade = true;
	}
	public virtual void EndFade (){
		if (Time.time > endTime) {
			darkAlpha += Time.deltaTime * 0.5f;
			FadeDark();
		}
		// darkAlpha reaches 1 about 2 s after the pause, 2.5 s after FadeOut.
		if (darkAlpha >= 1) {
			EndFlower();
		}
	}
	public virtual void EndFlower (){
		loadS.EnterFlower();
		gameObject.SetActive(false);
	}
	public virtual void Main (){
	}
}
