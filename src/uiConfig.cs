using System.Collections;
using UnityEngine;

/// <summary>
/// Central pause and options controller; it holds links to every system that must stop while paused
/// and flips them together.
/// </summary>
public class uiConfig : MonoBehaviour {
	public GameObject cheatsO; //button for super arousing time morph on/off
	public GameObject creditsO; //screen of credits
	public GameObject pauseO; //all standard buttons
	public GameObject toggleO; //text toggle buttons
	public GameObject rezToggleO; //text toggle buttons

	public GameObject textO; //the container of all the text smooth orientation, clipping acrobatics
	public uiVisibility uiS; //show/hide buttons controller
	public uiTapping uiTap;
	public uiTitle titleS;

	private musicTime timeS;
	private arousal arousalS;
	private touchBuds touchS;
	private saveGame systemS;
	private arousalMixer mixerS;
	private delight delightS;
	private story storyS;
	private fadeFlower fadeS;
	private speakInterface speakS;
	private ouyaPurchase purchaseS;
	
	private bigButton buttonS;
	private cameraControl cameraS;

	private bool gamePaused = false; //pauses music fade
	private bool textOn = false;
	private bool lowRez = false;
	
	private bool inFlower; //true when in the flower
	private bool started = false;

	private MixerInterface musicS; //flower music pause/unpause
	private MixerInterface gardenMusicS; //garden music pause/unpause
	
	private gardenSounds gardenSoundS; //controller for garden pause
	private soundMan soundS; //controller for garden pause

	private joystickSelect joySelectS;

	public int syncPref = 1;
	public int syncTimer = 1;
	public GameObject syncPrefO;
	public GameObject syncTimerO;
	public MusicMixer musicMixerS;
	
/// <summary>
/// SwitchPause runs before started is set, so the first call leaves the visibility buttons alone.
/// </summary>
public virtual void Start () { //this closes the outro getter when intro really starts, puts pause game in proper place, starts the time
	SwitchPause(false, false); //turn off options menus until next intro
	started = true; //tell the triggers that we've started from garden/intro
	purchaseS = GetComponent<ouyaPurchase>();
}

public virtual void ShowText (bool on){ textOn = on; toggleO.SetActive(textOn); }
public virtual void ToggleResolution (bool on){ lowRez = on; rezToggleO.SetActive(lowRez); }

/// <summary>
/// Scene indices below 13 count as flower scenes, the rest as garden.
/// </summary>
public virtual void OnLevelWasLoaded(int level){  //pauses game until the level has included start, or finds references to these guys in the flower
	inFlower = level < 13;
	// References are looked up one frame later, after the new scene's objects exist.
	StartCoroutine(InitUI(Time.deltaTime));
}
	
/// <summary>
/// Each lookup is null-checked, so a missing scene object only leaves that reference unset and
/// SwitchPause skips it.
/// </summary>
public virtual IEnumerator InitUI (float delayTime){
	yield return new WaitForSeconds(delayTime);
	
	GameObject systemO = GameObject.Find("/_System");  //delay until we find information
	if (systemO) systemS = systemO.GetComponent<saveGame>();

	GameObject soundO = GameObject.Find("/Sound");
		
	GameObject musicO = GameObject.Find("/Music");  //delay until we find information
	if (musicO) musicS = musicO.GetComponent<MixerInterface>(); else Debug.Log("uiConfig did not find flower Music");
	
	GameObject gardenMusicO = GameObject.Find("/Music in Garden");  //delay until we find information
	if (gardenMusicO) gardenMusicS = gardenMusicO.GetComponent<MixerInterface>(); else Debug.Log("uiConfig did not find GardenMusic");
	
	if (inFlower){
	
		GameObject timeO = GameObject.Find("/Time");  //delay until we find information
		if (timeO) timeS = timeO.GetComponent<musicTime>();
		
		GameObject touchO = GameObject.Find("/Touching");  //delay until we find information
		if (touchO) {
			arousalS = touchO.GetComponent<arousal>();
			touchS = touchO.GetComponent<touchBuds>();
		}
	
		GameObject scoreO = GameObject.Find("/_Score");  //delay until we find information
		if (scoreO) delightS = scoreO.GetComponent<delight>();
	
		GameObject flowerTextO = GameObject.Find("/Text");  //delay until we find information
		if (flowerTextO) {
			storyS = flowerTextO.GetComponent<story>();
			speakS = flowerTextO.GetComponent<speakInterface>();
		}		

		if (soundO) soundS = soundO.GetComponent<soundMan>(); else Debug.Log("uiConfig did not find Sound");
		if (musicO) mixerS = musicO.GetComponent<arousalMixer>(); else Debug.Log("uiConfig did not find Music");
		
		GameObject atmosphereO = GameObject.Find("/Atmosphere");  //delay until we find information
		if (atmosphereO) fadeS = atmosphereO.GetComponent<fadeFlower>(); else Debug.Log("uiConfig did not find Atmosphere");
		
	} else { //in garden
		
		GameObject buttonO = GameObject.Find("/Buttons");  //delay until we find information
		if (buttonO) buttonS = buttonO.GetComponent<bigButton>(); else Debug.Log("uiConfig did not find Buttons");

		GameObject camO = GameObject.Find("/Camera Base");  //delay until we find information
		if (camO) cameraS = camO.GetComponent<cameraControl>(); else Debug.Log("uiConfig did not find Camera Base");
	
		if (soundO) gardenSoundS = soundO.GetComponent<gardenSounds>(); else Debug.Log("uiConfig did not find Sound");

	}
}

/// <summary>
/// Pauses without fading music, then hides the menu screens that SwitchPause just turned on,
/// keeping only the screenshot control.
/// </summary>
public virtual void JustPauseGame(bool on){ //some stuff doesn't want to stop
	SwitchPause(on, true);
	cheatsO.SetActive(false);
	creditsO.SetActive(false);
	pauseO.SetActive(false);
	if (uiS){
		uiS.ScreenshotActive(true);
		uiS.HideResume();
	}

}
	
/// <summary>
/// Each system is either disabled or told PauseGame, depending on whether it has its own pause
/// handling; unset references are skipped.
/// </summary>
public virtual void SwitchPause(bool on, bool pauseMusic){  //sets pausing across all scripts with connected switches
	gamePaused = on;
	cheatsO.SetActive(gamePaused);
	creditsO.SetActive(gamePaused);
	pauseO.SetActive(gamePaused);	
	
	if (!joySelectS) joySelectS = GetComponent<joystickSelect>();
	// joystickSelect is fetched lazily because SwitchPause can run before anything else has cached
	// it.
	joySelectS.PauseGame(gamePaused);
	
	if (inFlower){
		// Music only fades when pauseMusic is true; scene changes pass false so the fade-out
		// started by FadeOutMusic is not undone.
		if (pauseMusic && musicS) musicS.PauseGame(gamePaused); // pause and fade to silence
		if (timeS) timeS.enabled = !gamePaused;
		if (arousalS) arousalS.PauseGame(gamePaused);
		if (touchS) touchS.enabled = !gamePaused;
		if (mixerS) mixerS.PauseGame(gamePaused); //turn gui button off
		if (delightS) delightS.enabled = !gamePaused;
		if (storyS) storyS.enabled = !gamePaused;
		if (fadeS) fadeS.enabled = !gamePaused;
		if (speakS) speakS.enabled = !gamePaused;
	} else { //garden
		if (buttonS) buttonS.PauseGame(gamePaused);
		if (cameraS) cameraS.PauseGame(gamePaused);
		if (gardenMusicS) gardenMusicS.PauseGame(gamePaused);
	}		
	
	// These run in both scenes, since each sound controller is only found in one of them and stays
	// null otherwise.
	if (gardenSoundS) gardenSoundS.PauseGame(gamePaused);
	if (soundS) soundS.PauseGame(gamePaused);
	
	//hide the gui pretty obviously ;)
	if (started && uiS) uiS.HideAllButPause(gamePaused);
	if (uiTap) uiTap.PauseGame(gamePaused); //stop the buttons working
	
}

public virtual void Go() { SwitchPause(!gamePaused, true); }

/// <summary>
/// Buttons are identified by number; 666 and 777 toggle the sync settings between 0 and 1.
/// </summary>
public virtual void TapButton (int buttonID){  //sets button actions based on its number

	switch (buttonID){
		
		//text on/off
		case 1 :			
			ShowText(!textOn);
			// systemS is only set when /_System exists; a missing object makes these calls throw.
			systemS.Prefs(6, textOn);  //argh hard
			break;
				
		case 2 :
			Application.OpenURL("http://studio.example/LuxuriaSuperbia/guide/");
			break;
			
		//reset, go to garden
		case 3 :
			// The "current" key is overwritten with a sentinel before loading the garden.
			PlayerPrefs.SetInt("current", -666);
			PlayerPrefs.Save();
			if (uiS) uiS.HideBorder();
			FadeOutMusic(0);
			// LoadLevel takes effect after this frame, so unpausing afterwards still reaches the
			// old scene's references until InitUI replaces them.
			Application.LoadLevel("garden");
			SwitchPause(false, false);
			break;
			
		//unpause button
		case 4 :
			SwitchPause(false, true);
			break;

		case 5 :
			PlayerPrefs.Save();
			Application.Quit();
			break;

		case 6 :
			purchaseS.Buy();
			break;
				
		//quit to see garden, for debugging
		case 7 :
			PlayerPrefs.SetInt("current", -666); //argh
			PlayerPrefs.SetInt("unlocked", 12);
			if (uiS) uiS.HideBorder();
			FadeOutMusic(0);
			Application.LoadLevel("garden");
			titleS.StopHinting();
			SwitchPause(false, false);
			break;
					
		//quit and delete all memory
		case 8 :
			PlayerPrefs.DeleteAll();
			if (uiS) uiS.HideBorder();
			FadeOutMusic(0);
			Application.LoadLevel("garden");
			StartCoroutine(titleS.Reset());
			SwitchPause(false, false); //hid this!!!
			if (uiS) uiS.SwitchActive(false); //retire the next button for cheaters
			break;
			
		//magnification switch
		case 9 :
			ToggleResolution(!lowRez);
			systemS.Prefs(9, lowRez);  //argh hard
			break;

		case 666 :
			// Abs(x-1) maps 1 to 0 and 0 to 1.
			ShowSyncPref(Mathf.Abs(syncPref-1));
			break;

		case 777 :
			ShowSyncTimer(Mathf.Abs(syncTimer-1));
		break;
			
		default:
			break;
	}
	
}

/// <summary>
/// Fades both music sources over 10 and destroys the leftover garden exit sounds.
/// </summary>
public virtual void FadeOutMusic (float delay){ //silences leftovers
	GameObject extraMusicO = GameObject.Find("/Sounds for Garden Exit");
	if (extraMusicO) Destroy(extraMusicO);
	
	if (musicS) musicS.FadeOut(delay, 10f);
	if (gardenMusicS) gardenMusicS.FadeOut(delay, 10f);
}

public virtual bool IsPaused(){ return gamePaused; }

/// <summary>
/// Runs before Start so the mixer gets sync settings of 1 before anything reads them.
/// </summary>
public virtual void Awake (){
	ShowSyncPref(1);
	ShowSyncTimer(1);
}

public virtual void ShowSyncPref (int on){ 
	syncPref = on; 
	syncPrefO.SetActive(syncPref == 1); 
	musicMixerS.SetSyncPref(syncPref, syncTimer);
}
	
public virtual void ShowSyncTimer (int on){ 
	syncTimer = on; 
	syncTimerO.SetActive(syncTimer == 1); 
	musicMixerS.SetSyncPref(syncPref, syncTimer);
}

}
