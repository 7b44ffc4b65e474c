/*
 * Keeps this game object alive across scene loads from Awake.
 */
using UnityEngine;

public class dontDestroyMe : MonoBehaviour{
	public virtual void Awake (){
		DontDestroyOnLoad(transform.gameObject);
	}
	public virtual void Main (){
	}
}
