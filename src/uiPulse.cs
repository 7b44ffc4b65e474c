using UnityEngine;

/// <summary>
/// Scales every pulse transform with the music beat, with extra size from arousal while in the
/// flower.
/// </summary>
public class uiPulse : MonoBehaviour {
//all beat pulses, that scale with the music

	public musicPulse pulseS;
	public Transform[] pulseTs;
	
//touch variables
	private arousal arousalS;

//pulse variables	
	private float beatFactor; //interpolation variable
	private float scaleMin = 1;
	private float scaleFactor = 1.2f; //regular beat
	private float scaleMax = 1.2f; //extras

	private int beat;
	private float beatTarget;
	
	private float arousalTime;

	private bool inFlower;
	private bool excited = false;
		
public virtual void OnLevelWasLoaded(int level){  //pauses game until the level has included start, or finds references to these guys in the flower
	inFlower = (level < 13);
	
	if (inFlower){
		GameObject touchO = GameObject.Find("/Touching");
		if (touchO) arousalS = touchO.GetComponent<arousal>(); else Debug.Log("uiPulse could not find Touching");
		
		// The flower starts with no beat bonus until Update recomputes it.
		scaleMax = 1.0f;
		excited = true;
	} else {
		excited = false;
	}
}

public virtual void Update () {
	if (inFlower){
		if (excited) ScalePulse();

		// Only the normal branch schedules the next check, so the early cases re-check every
		// frame.
		if ( Time.time > arousalTime ) { //update bonus scale every 0.5s
			// Index 0 is completion, 1 arousal, 2 a touch value whose thresholds drop the bonus.
			float[] vars = arousalS.GetArousalAndTouch();
			if (!arousalS.enabled) scaleMax = scaleMin;
			else if (vars[2] >= 1.0f) scaleMax = scaleMin; //with swearing
			else if (vars[2] <= -2.0f) scaleMax = scaleMin; //with avoidance
			else if (vars[0] >= 1.0f) scaleMax = scaleMin*1.2f; //with completion of everything
			else {
				// Arousal 1.0 with scaleMin 1 gives scaleMax 1.2.
				scaleMax = scaleMin + scaleMin*Mathf.Max(0, vars[1]-0.8f); //no bonus for arousal < 0.8
				arousalTime = Time.time + 0.5f;
			}
		}		
	}
}

public virtual void ScalePulse(){	
		float newBeat = pulseS.GetBeat();
		// beat holds the truncated int, so a fractional beat value counts as new on every frame.
		if (newBeat!=beat) { //good for floats
			beat = (int)newBeat;
			beatTarget = 1.0f;
		}	
		// Fast approach of about 20 per second to the target, then the target decays by 2 per
		// second, so a beat peaks and fades over about half a second.
		beatFactor = Mathf.Lerp(beatFactor, beatTarget, Time.deltaTime*20.0f);
		beatTarget = Mathf.Max(beatTarget-Time.deltaTime*2.0f, 0.0f);
	
		Vector3 pulseSize = Vector3.one * Mathf.Lerp(scaleMin, scaleMax, beatFactor);
	
		foreach (Transform pulseT in pulseTs) pulseT.localScale = pulseSize;	
	}


/// <summary>
/// Set by layout per platform; arousal bonuses scale off this base.
/// </summary>
public virtual void MinScale (float thisScale){scaleMin = thisScale;}

}
