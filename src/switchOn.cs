/*
 * Enables the linked MusicGUI component when this object starts.
 */
using UnityEngine;

public class switchOn : MonoBehaviour{
	public MusicGUI mixerS;
	public virtual void Start (){
		mixerS.enabled = true;
	}
	public virtual void Update (){
	}
	public virtual void Main (){
	}
}
