/*
 * Opens frames on a set of selectors and tints a completed column's renderers with the colour from
 * flowerColors at the same ID.
 */
using UnityEngine;

public class frameDomes : MonoBehaviour{
	public selector[] frameS;
	public Color[] flowerColors;
	public virtual void OpenDome (int frameID, int unlocked){
		var  i = 0;
		foreach (var frame in frameS) {
			// An unlocked value of 2 passes frameID to the first three selectors.
			if (i <= unlocked) {
				frame.SelectFrame(frameID);
			}
			i += 1;
		}
	}
	public virtual void OpenFrame (int frameID){
		var  frame = frameS[frameID];
		frame.SelectFrame(frameID);
	}
	public virtual void ColumnComplete (int ID){
		Debug.Log("frameDomes ColumnComplete " + name + " is " + ID);
		var  GC = flowerColors[ID];
		var  rens = frameS[ID].GetComponentsInChildren<Renderer>();
		foreach (var ren in rens) {
			ren.material.color = GC;
		}
	}
	public virtual void Main (){
	}
}
