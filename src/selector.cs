/*
 * Opens or closes a dome's shield animation when the selected frame changes between zero and
 * positive, toggling shield renderers from a coroutine. For the big dome it also fades a center
 * material and plays a sound.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class selector : MonoBehaviour {
	
	public Renderer highlightR;
	public Vector2[] colorOffsets;
	public Animation shieldA;
	public Renderer[] shieldR;
	public gardenSounds soundS;
	
	public Material centerMat;
	public Color darkColor;
	
	bool opened;
	float mySpeed = 2f;
	
	bool bigDome;
	
	
	public void Awake() {
		// Having a highlight renderer marks the big dome; other domes get a random animation
		// speed.
		bigDome = highlightR ? true : false;
		if(!bigDome) mySpeed = Random.Range(1.5f, 2.5f);
		shieldA["open"].speed = mySpeed;
		shieldA["close"].speed = mySpeed;
	}
	
	float shadeGoal;
	float shadeFactor;
	bool shading;
	
	public void Update() {
		if(bigDome){
			if(shading){
				var speed = 5f;
				if(shadeFactor < shadeGoal)
					speed = 10f;
				shadeFactor = Mathf.Lerp(shadeFactor, shadeGoal, Time.deltaTime * speed);
				if(Mathf.Abs(shadeFactor - shadeGoal) < .01f){
					shadeFactor = shadeGoal;
					shading = false;
				}
				centerMat.color = Color.Lerp(darkColor, Color.white, shadeFactor);
			}
		}
	}
		
	
	
	public void SelectFrame(int frameID){
		if((frameID > 0) != opened){
			// Cancels a pending shield toggle so an older delay cannot override the new state.
			StopAllCoroutines();
			if(frameID > 0){
				shieldA.Play("open");
				shadeGoal = 1f;
				StartCoroutine(ShowShields(mySpeed * .22f, false));
			}
			else{
				shieldA.Play("close");
				shadeGoal = 0;
				StartCoroutine(ShowShields(0.0f, true));
			}
			shading = true;
			opened = (frameID > 0);
			if(bigDome) soundS.DomeSound();
		}
		
		// frameID indexes colorOffsets, so it must be in range.
		if(highlightR && opened)
			highlightR.material.mainTextureOffset = colorOffsets[frameID];
	}
	
	public IEnumerator ShowShields(float delayTime, bool show){
		yield return new WaitForSeconds(delayTime);
		foreach(Renderer s in shieldR)
			s.enabled = show;
	}
}
