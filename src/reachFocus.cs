/*
 * Moves two sets of transforms along local z to a size from FocusGrow, swaying them in opposite
 * directions with a sine over each music chunk while pulsing. TimeFraction and ScalePulse both
 * read music timing and share the beat field.
 */
using UnityEngine;

[System.Serializable]
public class reachFocus : MonoBehaviour
{
	public musicPulse pulseS;
	public MusicMixer mixerS;
	
	public Transform[] focusT;
	public Transform[] raysT;
	
	public Renderer[] raysR;
	public Renderer[] dotsR;
	
	float leSize = 2f;
	bool pulse = false;
	
	float beatFactor = 0;
	float scaleMin = -0.3f;
	float scaleMax = 0.3f;
	
	int beat = 0;
	public float beatTarget;
	float clampTarget;
	
	float musicChunk = 48;
	float timeChunk;
	float startTime;
	
	public void FocusGrow(float mySize, bool on){
		pulse = on;
		leSize = mySize;
	}
	
	public void Start(){
		// Chunk length in mixer time units: the base length split into 48 equal parts.
		timeChunk = mixerS.BaseLength() / musicChunk;
	}
	
	public void Update () {
		float mySize = leSize;
		float xSize = mySize;
		float ySize = mySize;
		if(pulse){
		float select = mixerS.BaseTime();
		float rad = TimeFraction() * Mathf.PI * 2;
		float sinner = Mathf.Sin(rad);
		float bump = sinner * .25f;
		// Rays move twice as far as the focus and in the opposite direction; with size 2 at a
		// quarter chunk, bump is .25, giving x 2.25 and y 3.
		xSize = mySize + bump; 
		ySize = 1.5f + mySize - bump * 2;
		}
		foreach(Transform xt in focusT){
			Vector3 tempX = xt.localPosition;
			tempX.z = xSize;
			xt.localPosition = tempX;
		}
		foreach(Transform yt in raysT){
			Vector3 tempY = yt.localPosition;
			tempY.z = ySize;
			yt.localPosition = tempY;
		}
	}
	
	public void SetMaterial(Material rayMaterial){
		foreach(Renderer r in raysR)
			r.sharedMaterial = rayMaterial;
		foreach(Renderer d in dotsR)
			d.sharedMaterial = rayMaterial;
	}
	
	public void HideDots(){
		foreach(Renderer d in dotsR)
			d.enabled = false;
	}
	
	public float ScalePulse(){
		float curBeat = pulseS.GetBeat();
		if(curBeat != beat){
			beat = (int)curBeat;
			// Each beat change moves the target through the cycle 2, -1, -2, 1, which clamps to 1,
			// 0, 0, 1.
			if(beatTarget <= -2) beatTarget = 1;
			else if(beatTarget <= -1) beatTarget = -2;
			else if(beatTarget >= 2) beatTarget = -1;
			else beatTarget = 2;
			clampTarget = Mathf.Clamp01(beatTarget);
			}
		beatFactor = Mathf.Lerp(beatFactor, clampTarget, Time.deltaTime * 2);
		float leBeatScale = Mathf.Lerp(scaleMin, scaleMax, beatFactor);
		Debug.Log(" beatScale " + leBeatScale);
		return leBeatScale;
	}
	
	public float TimeFraction(){
		float tempTime = mixerS.BaseTime();
		int tempBeat = (int)(tempTime / timeChunk);
		if(tempBeat != beat){
			beat = tempBeat;
			startTime = (beat * timeChunk);
		}
		// Fraction of the current chunk that has elapsed, from 0 toward 1.
		return ((tempTime - startTime) / (timeChunk));
	}
}
