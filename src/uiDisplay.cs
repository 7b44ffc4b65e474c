using UnityEngine;

public class uiDisplay : MonoBehaviour {
	
//buttons
	public uiTitle titleS;
	public uiBorder borderS;
	private uiVisibility visibilityS;

public virtual void Start(){
	visibilityS = GetComponent<uiVisibility>(); //this change doesn't make it any less like one giant script
}

/// <summary>
/// Thin forwarding layer so other scripts only need uiDisplay instead of uiVisibility.
/// </summary>
public virtual void ShowNext (bool on){ visibilityS.ShowNextButton(on); }
public virtual void ShowFakeNext (bool on){ visibilityS.ShowFakeNextButton(on); }
public virtual void EnterFlower(){ 
	visibilityS.HideAllButtons();
	titleS.StopHinting();
}
public virtual void ShowViewSwitch (bool on, bool moreUnlocked){ 
	// Shows the view switch only when more is unlocked, but hiding always works.
	if (moreUnlocked || on == false) visibilityS.ShowViewSwitch(on);
	visibilityS.MoreUnlocked(moreUnlocked); //this either hides or shows the scroll button
}
public virtual void ShowPauseButton (bool on){ visibilityS.ShowPauseButton(on); }


public virtual void StartGardenFocus(){ visibilityS.StartGardenFocus(); }
/// <summary>
/// Must be called after StartGardenFocus.
/// </summary>
public virtual void GrowBorder (float timer){ borderS.GrowBorder(timer); } //this actually needs to happen after garden focus
public virtual void HideBorder () { visibilityS.HideBorder(); }
public virtual void EndParty () { visibilityS.EndParty(); }

}
