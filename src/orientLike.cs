/*
 * Each frame sets myT's yaw to refT's yaw plus 180 degrees, keeping its pitch and roll.
 */
using UnityEngine;

public class orientLike : MonoBehaviour{
	public Transform myT;
	public Transform refT;
	public virtual void Update (){
		var  angles = myT.eulerAngles;
		angles.y = refT.eulerAngles.y + 180;
		myT.eulerAngles = angles;
	}
	public virtual void Main (){
	}
}
