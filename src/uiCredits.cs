using UnityEngine;

public class uiCredits : MonoBehaviour {

	public TextAsset creditsText;
	public TextMesh instructionsM;
	public TextMesh creditsM;
	
	private string wideText;
	private string tightText;
	
	private int platformID;
	private bool alwaysLandscape;
	
public virtual void Start (){

	platformID = PlayerPrefs.GetInt("platform", 0);

	// Platforms 2 and 4 get larger text.
	if (platformID == 2 || platformID == 4){
		instructionsM.characterSize *= 1.3f;
		creditsM.characterSize *= 1.4f;
	}
	
	alwaysLandscape = (platformID == 1 || platformID == 2 || platformID == 4); //e.g. ouya, desktop, web
	
	//parse the credits
	string[] lines = creditsText.text.Split('%'); //full file is [0] creditsM [1] instructionsM
	// '§' marks paragraph breaks: the wide layout puts each part on its own line, the tight one
	// joins them.
	string[] parts = lines[1].Split('§'); //new paragraphs are [abcd]
	
	foreach (string line in parts){
		wideText += (line+"\n");
		tightText += line;
	}
	
	creditsM.text = lines[0];
	
	OrientationChanged(4);
	
}


/// <summary>
/// Orientations above 2 and landscape-only platforms get the wide text with line breaks.
/// </summary>
public virtual void OrientationChanged(int currentOrientation){ //orientationS calls this do the final screen size is known at call time
	if (alwaysLandscape || currentOrientation > 2) 
		instructionsM.text = wideText; 
	else
		instructionsM.text = tightText;
}

}
