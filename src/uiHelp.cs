using UnityEngine;

public class uiHelp : MonoBehaviour {

//help arrow guide
	public uiTitle titleS;
	public dialArrow dialS; //the help arrow

/// <summary>
/// Starts the help arrow spinning.
/// </summary>
public virtual void DialHelp(){ dialS.StartSpinning(); }
public virtual void FlowerHint(){ titleS.FlowerHint(); }
		
}
