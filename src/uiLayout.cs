/*
 * Places the interface on screen. Each orientation change rolls the UI camera, works out pixel
 * positions for buttons, score, text panels and the cheats panel, and turns them into world points
 * through that camera. Start reads the platform from PlayerPrefs, which sets the scale and margins
 * and decides which objects stay. It then measures worldPixel before the first layout, because the
 * frame is positioned with it. Layout repeats the measurement after a delay and reapplies the last
 * orientation. uiPulse gets the same button scale, so pulsing starts from the resized size.
 */
using System.Collections;
using UnityEngine;

public class uiLayout : MonoBehaviour {
//converts points on the screen to world space, positions the ui
//based on viewport size

	public Camera uiCamera;
	
//buttons
	public Transform pauseButtonT;
	public Transform nextButtonT;
	public Transform skipToGardenButtonT;
	public Transform switchButtonT;
	public Transform scoreT;
	public Transform scoreScaleT;
	
//text
	public Transform instructionsT;
	public Transform creditsT;
	public Transform cheatsT;
	public Transform backgroundT;

	public Transform screenshotButtonT;

//frame
	public uiBorder frameS; //the current frame
	
//pulsing off the music
	private uiPulse pulseS;

//ouya objects
	public GameObject[] ouyaObjects; //selective destruction
	
//button adjustment
	public Material buttonMat; //button material offset

////////////private variables
//camera angle
	private float[] camAngles = new float[] {0, 90, -90, 180, 0}; //camera matches screen

	/// <summary>
	/// Set in Start from the "platform" preference as IDs 1, 2 and 4; any other ID leaves all three
	/// false, and the default margins and scale apply.
	/// </summary>
	private bool ouyaPlatform;
	private bool desktopPlatform;
	private bool webPlatform;

//frame
	private bool borderCreated = false; //frame created?

//translation coordinates
	private float worldPixel; //need to find correspondence between screen and world coordinates
	/// <summary>
	/// Multiplies the long and short sides, in pixels, into the background plane's scale.
	/// </summary>
	private float backgroundFactor = 0.0031f; //this plus screensizecoords determines size of planes
	private int currentOrientation;
	
public virtual void Start(){
		
	pulseS = GetComponent<uiPulse>();
		
	int platformID = PlayerPrefs.GetInt("platform", 0);
	ouyaPlatform = (platformID == 1);
	desktopPlatform = (platformID == 2);
	webPlatform = (platformID == 4);
	
	// For example, a 1024x768 screen has a larger side of 1024, so it gets the bigger factor.
	if (webPlatform || Mathf.Max(Screen.width, Screen.height) <= 1024) backgroundFactor = 0.015f; //downben on ipad or any small webplayer
	
	// Objects in ouyaObjects survive only on platforms 1 and 2.
	if (!ouyaPlatform && !desktopPlatform)
		foreach (GameObject ouyaO in ouyaObjects) Destroy(ouyaO);
	
	// The offset is set in both branches, so it never depends on what the material held before.
	if (desktopPlatform)
		buttonMat.mainTextureOffset = new Vector2(0, -0.125f);
	else
		buttonMat.mainTextureOffset = Vector2.zero;
	
	// Must run before OrientationChanged, whose closing PositionBorder call uses worldPixel.
	SetParameters(); //gets worldPixel etc dependent on screen resolution
	OrientationChanged(4);
}

public virtual void SetParameters (){  
	// Two points one pixel apart on the same screen row, at the near plane. Their x difference is
	// the world length of one pixel, and its sign can flip with the camera's roll, which is why
	// PositionBorder gets the absolute value.
	Vector3 bottom = uiCamera.ScreenToWorldPoint(new Vector3(1, 0, uiCamera.nearClipPlane));
	Vector3 other = uiCamera.ScreenToWorldPoint(new Vector3(2, 0, uiCamera.nearClipPlane));
	worldPixel = other.x - bottom.x; //how far is a pixel in UI coords?	
}

/// <summary>
/// Measures the pixel size again after waitTime seconds, then repeats the stored orientation, so
/// positions follow the screen as it is then.
/// </summary>
public virtual IEnumerator Layout(float waitTime){
	yield return new WaitForSeconds(waitTime);
	SetParameters();
	OrientationChanged(currentOrientation);
}

/// <summary>
/// ID indexes camAngles, so only 0 to 4 are valid. The switch covers 1 to 4, and 0 keeps the
/// defaults computed above it.
/// </summary>
public virtual void OrientationChanged(int ID){ //0 up 1 left 2 right 3 top down
	currentOrientation = ID;

	Transform cameraT = uiCamera.transform;
	Vector3 nextEulerAngles = cameraT.localEulerAngles;
	nextEulerAngles.z = camAngles[ID];
	cameraT.localEulerAngles = nextEulerAngles;

	Vector3 pulseMin = new Vector3(0.045f, 0.06f, 0); //this is for the outline screen, in viewport terms
	float scaleFactor = 1.0f;
	if (ouyaPlatform){ pulseMin.y = 0.1f; scaleFactor *= 2; }
	else if (desktopPlatform || webPlatform){ pulseMin.y = 0.08f; scaleFactor *= 1.5f;}
	
	pulseS.MinScale(scaleFactor);
	
	Vector3 buttonSize = Vector3.one * scaleFactor;
		
	// Only y is used. For example, 0.06 on a 768-pixel-high camera view gives a margin of about 46
	// pixels from each edge.
	Vector3 margin = uiCamera.ViewportToScreenPoint(pulseMin);
	float sideButtonMargin = margin.y; //pause, forward

	float longSide = Screen.width;
	float shortSide = Screen.height;
	// IDs 3 and 4 treat width as the long side; the others swap, matching the 90 degree roll that
	// camAngles gives IDs 1 and 2.
	if (!(ID == 3 || ID == 4)) { longSide = Screen.height; shortSide = Screen.width; }
	
	float longButtonMargin = longSide - sideButtonMargin;
	float shortButtonMargin = shortSide - sideButtonMargin;
		
	float longSideMiddle = longSide * 0.5f;


	float scoreMiddle = longSideMiddle;
		
	float middleMarginOne = sideButtonMargin; //was bottomMarginOne
	float middleMarginTwo = shortSide - middleMarginOne;
		
	// Moves the cheats anchors. On a landscape screen they sit at 75% of width and 35% of height,
	// so 1024x768 in ID 4 gives (768, 268.8).
	if (Screen.width > Screen.height){  //landscape screensize, one the other hand ouya is...
		longSideMiddle = Screen.width * 0.75f;
		middleMarginOne = Screen.height * 0.35f;
	} else if (ID == 1 || ID == 2) { //portrait screensize in landscape orientation (ipad etc)
		longSideMiddle = longSide * 0.75f;
		scoreMiddle = longSide * 0.25f;
		middleMarginOne = shortSide * 0.35f;
		middleMarginTwo = shortSide * 0.65f;
	}
	
//these define the apex and end points of each orientation
	Vector3 buttonTL = new Vector3(longButtonMargin, shortButtonMargin, 1);
	// These defaults stand only for ID 0.
	Vector3 buttonTR = new Vector3(longButtonMargin, sideButtonMargin, 1);
	Vector3 buttonBR = new Vector3(longButtonMargin, sideButtonMargin, 1);
	Vector3 buttonBL = new Vector3(longButtonMargin, sideButtonMargin, 1);
	
	float scoreMargin = margin.y;
	Vector3 scorePosition = new Vector3(margin.y, scoreMargin, 1);
	
	// x is 10% of the smaller side and y 38% of the larger, before the platform overrides.
	Vector3 textMargin = new Vector3(Mathf.Min(Screen.width, Screen.height) * 0.1f, Mathf.Max(Screen.width, Screen.height) * 0.38f, 1);
	if (webPlatform) textMargin.x = 360; //argh
	else if (desktopPlatform) textMargin.y = Mathf.Min(Screen.width, Screen.height) * 0.2f; //portrait ratio ~0.56
	else if (ouyaPlatform) textMargin.y = Mathf.Min(Screen.width, Screen.height) * 0.2f; //ouya ratio ~0.5

	Vector3 instructionsTS = new Vector3(scorePosition.x, textMargin.x, scorePosition.z); //textmargin x is thickness of screen
	Vector3 cheatTS = new Vector3(longSideMiddle, middleMarginOne, 1);
	
	switch (ID){ //orientation details (0 up ,1 left, 2 right, 3 upsidedown)
		case 1:
			buttonTL = new Vector3(shortButtonMargin, sideButtonMargin, 1);
			buttonTR = new Vector3(sideButtonMargin, sideButtonMargin, 1);
			buttonBR = new Vector3(sideButtonMargin, longButtonMargin, 1);
			buttonBL = new Vector3(shortButtonMargin, longButtonMargin, 1);
						
			scorePosition = new Vector3(shortButtonMargin, longButtonMargin, 1);
			
			instructionsTS = new Vector3(sideButtonMargin + textMargin.x, scorePosition.y, scorePosition.z);
			cheatTS = new Vector3(middleMarginOne, scoreMiddle, 1);
			
			break;
			
		case 2:
			buttonTL = new Vector3(sideButtonMargin, longButtonMargin, 1);
			buttonTR = new Vector3(shortButtonMargin, longButtonMargin, 1);
			buttonBR = new Vector3(shortButtonMargin, sideButtonMargin, 1);
			buttonBL = new Vector3(sideButtonMargin, sideButtonMargin, 1);
						
			scorePosition = new Vector3(sideButtonMargin, sideButtonMargin, 1);
			
			instructionsTS = new Vector3(shortButtonMargin - textMargin.x, scorePosition.y, scorePosition.z);
			cheatTS = new Vector3(middleMarginTwo, longSideMiddle, 1);
		
			break;
		
		case 3:
			buttonTL = new Vector3(sideButtonMargin, sideButtonMargin, 1);
			buttonTR = new Vector3(sideButtonMargin, shortButtonMargin, 1);
			buttonBR = new Vector3(longButtonMargin, shortButtonMargin, 1);
			buttonBL = new Vector3(longButtonMargin, sideButtonMargin, 1);
						
			scorePosition = new Vector3(longButtonMargin, sideButtonMargin, 1);
			
			instructionsTS = new Vector3(scorePosition.x, shortSide - textMargin.y, scorePosition.z);
			cheatTS = new Vector3(longSideMiddle, middleMarginTwo, 1);
			
			break;
		
		case 4:
		
			buttonTL = new Vector3(longButtonMargin, shortButtonMargin, 1);
			buttonTR = new Vector3(longButtonMargin, sideButtonMargin, 1);
			buttonBR = new Vector3(sideButtonMargin, sideButtonMargin, 1);
			buttonBL = new Vector3(sideButtonMargin, shortButtonMargin, 1);
						
			scorePosition = new Vector3(sideButtonMargin, shortButtonMargin, 1);
						
			instructionsTS = new Vector3(scorePosition.x, textMargin.y, scorePosition.z);
			cheatTS = new Vector3(longSideMiddle, middleMarginOne, 1);
			
			break;
		default:
			break;
	}
	
	
	// The four buttons take the four corners. The score follows the switch button, and the
	// screenshot button shares the next button's spot. A z of 1 puts each point one unit in front
	// of the camera.
	pauseButtonT.position = uiCamera.ScreenToWorldPoint(buttonTL);
	pauseButtonT.localScale = buttonSize;
	
	nextButtonT.position = uiCamera.ScreenToWorldPoint(buttonTR);
	nextButtonT.localScale = buttonSize;

	skipToGardenButtonT.position = uiCamera.ScreenToWorldPoint(buttonBR);
	skipToGardenButtonT.localScale = buttonSize;
	
	switchButtonT.position = uiCamera.ScreenToWorldPoint(buttonBL);
	switchButtonT.localScale = buttonSize;
	
	scoreT.position = switchButtonT.position;
	scoreScaleT.localScale = buttonSize;
	
	screenshotButtonT.position = nextButtonT.position;
	screenshotButtonT.localScale = buttonSize;

	instructionsT.position = uiCamera.ScreenToWorldPoint(scorePosition);
	creditsT.position = uiCamera.ScreenToWorldPoint(instructionsTS); 
	cheatsT.position = uiCamera.ScreenToWorldPoint(cheatTS);
	
	// For example, 1024x768 in ID 4 with factor 0.015 gives (15.36, 1.5, 11.52).
	backgroundT.localScale = new Vector3(longSide, 100, shortSide) * backgroundFactor; //rotation already applied
	
	// The frame is built only on the first call; later calls just reposition it.
	if (!borderCreated) {
		frameS.CreateBorder();
		borderCreated = true;
	}
	
	frameS.PositionBorder(Mathf.Abs(worldPixel), ID);
}

}
