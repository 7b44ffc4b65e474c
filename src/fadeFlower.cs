/*
 * Runs a flower scene's fades. BeginFade takes a dark overlay from opaque to clear at 0.5 per
 * second. Climax waits two seconds, then shifts fog, camera background and the end material from
 * the starting fog colour toward a fixed pale colour, and then fades in a bright overlay and the
 * speech UI. Update drives both fades from flags that those calls set. Once the bright overlay is
 * opaque, loadS.Go runs and this object deactivates.
 */
using UnityEngine;
using System.Collections;

public class fadeFlower : MonoBehaviour{
	public loadGarden loadS;
	public speakInterface speakS;
	public Renderer darkR;
	private Material darkMat;
	public Renderer brightR;
	private Material brightMat;
	public Renderer endR;
	private Material endMat;
	private bool startFade;
	private float darkAlpha;
	private float brightAlpha;
	private bool endFade;
	private float bgFactor;
	private Color startFog;
	private Color blankColor;
	private Camera myCam;
	/// <summary>
	/// The fog colour must be captured before SetBackground, which with bgFactor 0 reapplies it
	/// unchanged to fog, camera and end material.
	/// </summary>
	public virtual void Start (){
		myCam = Camera.main;
		endMat = endR.material;
		startFog = RenderSettings.fogColor;
		blankColor = new Color(0.945098f, 0.945098f, 0.9137255f, 0);
		brightMat = brightR.material;
		bgFactor = 0;
		brightR.enabled = false;
		SetBackground();
		InitDark();
	}
	public virtual void InitDark (){
		darkMat = darkR.material;
		darkAlpha = 1;
		var  darkColor = darkMat.color;
		darkColor.a = darkAlpha;
		darkMat.color = darkColor;
	}
	public virtual void BeginFade (){
		InitDark();
		FadeDark(darkAlpha);
		startFade = true;
	}
	public virtual void Update (){
		if (startFade) {
			StartFade();
		}
		if (endFade) {
			EndFade();
		}
	}
	public virtual void SetBackground (){
		var  cgs = Color.Lerp(startFog, blankColor, Mathf.Clamp01(bgFactor));
		RenderSettings.fogColor = cgs;
		myCam.backgroundColor = cgs;
		endMat.color = cgs;
	}
	public virtual void StartFade (){
		darkAlpha -= Time.deltaTime * 0.5f;
		if (darkAlpha <= 0) {
			startFade = false;
			darkR.enabled = false;
		} else {
			FadeDark(darkAlpha);
		}
	}
	public virtual void FadeDark (float thisAlpha){
		darkR.enabled = thisAlpha > 0;
		var  dA = Mathf.Clamp01(thisAlpha);
		var  darkColor = darkMat.color;
		darkColor.a = dA;
		darkMat.color = darkColor;
	}
	public virtual void FadeBright (float thisAlpha){
		brightR.enabled = thisAlpha > 0;
		var  bA = Mathf.Clamp01(thisAlpha);
		var  brightColor = brightMat.color;
		brightColor.a = bA;
		brightMat.color = brightColor;
	}
	public virtual void EndFade (){
		bgFactor += Time.deltaTime * 0.4f;
		SetBackground();
		// bgFactor rises by 0.4 per second, so the colour is fully blended after 2.5 s. The bright
		// fade starts only after 5 s and reaches alpha 1 about 2 s later.
		if (bgFactor > 2) {
			brightAlpha += Time.deltaTime * 0.5f;
		}
		FadeBright(brightAlpha);
		speakS.FadeUI(brightAlpha);
		if (brightAlpha >= 1) {
			EndFlower();
		}
	}
	public virtual void EndFlower (){
		loadS.Go();
		gameObject.SetActive(false);
	}
	public virtual void Climax (bool on){
		StartCoroutine(EndGame(2));
	}
	public virtual IEnumerator EndGame (float waitTime){
		yield return new WaitForSeconds(waitTime);
		// Scales the bright overlay with field of view: 30 degrees gives 0.5.
		brightR.transform.localScale = Vector3.one * Camera.main.fieldOfView / 60;
		brightR.enabled = true;
		endFade = true;
		brightAlpha = 0;
		FadeBright(brightAlpha);
	}
	public virtual void Main (){
	}
}
