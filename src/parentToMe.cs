/*
 * On Start, moves every listed transform under this object's transform.
 */
using UnityEngine;

public class parentToMe : MonoBehaviour{
	public Transform[] childT;
	public virtual void Start (){
		foreach (var child in childT) {
			child.parent = transform;
		}
	}
	public virtual void Main (){
	}
}
