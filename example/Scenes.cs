using System.IO;
using UnityEngine;

/// <summary>
/// The levels built in code: 0 "start" (the interface kept through every load), 1..12 the flowers, 13 "garden".
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// Host sets this before loading level 0; it decides whether the Switch On object is built.
	/// </summary>
	public static bool Editor;
	static string phrases, credits;

	/// <summary>
	/// The ??= reads the resource only on first use; each get still wraps the cached text in a new
	/// TextAsset.
	/// </summary>
	public static TextAsset Phrases { get { return new TextAsset(phrases ??= Resource("phrases.txt")); } }
	public static TextAsset Credits { get { return new TextAsset(credits ??= Resource("credits.txt")); } }

	static string Resource(string name)
	{
		// Reads from the assembly that holds uiTitle. Carriage returns are removed, so lines are
		// separated by '\n' alone.
		using (Stream s = typeof(uiTitle).Assembly.GetManifestResourceStream(name))
		using (StreamReader r = new StreamReader(s))
			return r.ReadToEnd().Replace("\r", "");
	}

	public static void Register()
	{
		StandIn.RegisterLevel(0, "start", Level0);
		for (int i = 1; i <= 12; i++)
		{
			// A fresh copy per iteration, so each lambda builds its own flower. Capturing i would
			// give 13 to every lambda once the loop ends.
			int id = i;
			StandIn.RegisterLevel(id, "flower" + id, () => Flower(id));
		}
		StandIn.RegisterLevel(13, "garden", Garden);
	}

	/// <summary>A clickable UI button: BoxCollider on the UI layer, optionally its own renderer.</summary>
	static GameObject Button(string name, Transform parent, float x, float y, float z, Material mat)
	{
		GameObject go = Build.Obj(name, parent, x, y, z);
		// The 0.9 × 0.9 × 0.5 collider is what a tap hits; the button takes its layer from the
		// parent.
		Build.Box(go, new Vector3(0.9f, 0.9f, 0.5f));
		if (mat != null) Build.Rend(go, mat);
		return go;
	}

	static Renderer Child(string name, Transform parent, Material mat, float x = 0, float y = 0, float z = 0)
	{
		return Build.Rend(Build.Obj(name, parent, x, y, z), mat);
	}

	static void Level0()
	{
		// The layer is set before any child exists, so the whole tree is on layer 5, which
		// uiTapping's mask 1 << 5 = 32 selects.
		GameObject ui = new GameObject("__UI");
		ui.layer = Build.UILayer;
		Transform uiT = ui.transform;

		// camera at the origin looking along +z; menus are its children so they turn with it
		GameObject camO = Build.Obj("UI Camera", uiT);
		Camera cam = camO.AddComponent<Camera>();
		cam.orthographic = true;
		// Size 5 shows 10 units from top to bottom. The 0.1..20 clip range covers the UI, which
		// sits between z 1 and 4.
		cam.orthographicSize = 5;
		cam.nearClipPlane = 0.1f;
		cam.farClipPlane = 20;
		Transform camT = camO.transform;

		// These materials are shared by many renderers: buttons are translucent at alpha 0.3, and
		// blush starts fully transparent.
		Material buttonMat = Build.Mat("buttons", new Color(1, 1, 1, 0.3f));
		Material blushMat = Build.Mat("blush", new Color(1, 0.5f, 0.5f, 0));
		Material textMat = Build.Mat("speech", Color.white);
		Material dotMat = Build.Mat("border dots", Color.white);
		Material highlightMat = Build.Mat("selected", new Color(1, 1, 0.6f, 0.5f));

		// buttons placed by uiLayout
		GameObject pauseO = Button("Pause Button", uiT, 0, 0, 1, null);
		// The pause button has no renderer of its own. Its pause and resume icons are separate
		// children that uiVisibility receives; the switch button works the same way with its two
		// views.
		Renderer pauseR = Child("Pause Icon", pauseO.transform, buttonMat);
		Renderer resumeR = Child("Resume Icon", pauseO.transform, buttonMat);
		GameObject nextO = Button("Next Button", uiT, 0, 0, 1, buttonMat);
		GameObject skipO = Button("Skip To Garden Button", uiT, 0, 0, 1, buttonMat);
		GameObject switchO = Button("Switch Button", uiT, 0, 0, 1, null);
		Renderer topViewR = Child("Top View", switchO.transform, buttonMat);
		Renderer sideViewR = Child("Side View", switchO.transform, buttonMat);
		GameObject shotO = Button("Screenshot Button", uiT, 0, 0, 1, buttonMat);
		// Sits at the bottom edge, 4.2 below centre, and starts inactive.
		GameObject menuO = Button("Menu Button", uiT, 0, -4.2f, 1, buttonMat);
		menuO.SetActive(false);

		// score display: the button is the whole display
		GameObject scoreO = Button("Score Display", uiT, 0, 0, 1, null);
		Transform pulsingT = Build.Obj("Pulsing Score", scoreO.transform).transform;
		Transform scoreUiT = Build.Obj("ui", pulsingT).transform;
		Renderer fillR = Child("score_fill", scoreUiT, Build.Mat("score fill", new Color(0.9f, 0.8f, 0.6f)));
		Renderer climaxR = Child("climax", scoreUiT, Build.Mat("climax", new Color(1, 0.6f, 0.7f)));
		// Both numbers start empty and are handed to uiScore.
		TextMesh delightM = Build.Text(Build.Obj("Delight Number", scoreUiT, 0.6f, 0.2f), "", 0.1f);
		TextMesh seedsM = Build.Text(Build.Obj("Seeds Number", scoreUiT, 0.6f, -0.2f), "", 0.1f);
		Build.Rend(delightM.gameObject, textMat);
		Build.Rend(seedsM.gameObject, textMat);

		// pause menu; grid spots follow joystickSelect's slots (1 buy, 2 text, 3 garden, 4 manual, 5 quit, 7 resume)
		GameObject menu = Build.Obj("Pause Menu", camT, 0, 0, 1);
		Transform menuT = menu.transform;
		// Menu columns sit at x -2.4, -1.2, 0 and 1.2, and rows run from y 2.2 down to -2.2 in
		// steps of 1.1.
		GameObject buyO = Button("Buy Button", menuT, 0, 2.2f, 0, buttonMat);
		GameObject textToggleO = Button("Show Text Toggle", menuT, -1.2f, 1.1f, 0, buttonMat);
		GameObject textOnO = Child("Text On", textToggleO.transform, buttonMat).gameObject;
		GameObject gardenO = Button("To Garden Button", menuT, 1.2f, 1.1f, 0, buttonMat);
		GameObject manualO = Button("Manual Button", menuT, -1.2f, 0, 0, buttonMat);
		GameObject quitO = Button("Quit Button", menuT, 1.2f, 0, 0, buttonMat);
		GameObject resumeO = Button("Resume Button", menuT, 1.2f, -1.1f, 0, buttonMat);
		GameObject rateO = Button("Rate Button", menuT, 0, -2.2f, 0, buttonMat);
		GameObject rezO = Button("Low Rez Toggle", menuT, -2.4f, 1.1f, 0, buttonMat);
		GameObject rezOnO = Child("Low Rez On", rezO.transform, buttonMat).gameObject;
		GameObject hintO = Child("Gamepad Hint", menuT, buttonMat, 0, -3.3f).gameObject;
		// cheats, placed by uiLayout: unlock all (slot 9), erase memory (slot 8), sync settings
		GameObject cheats = Build.Obj("Cheats", camT, 0, 0, 1);
		GameObject unlockO = Button("Unlock Button", cheats.transform, 0, 0.6f, 0, buttonMat);
		GameObject resetO = Button("Reset Button", cheats.transform, 0, -0.6f, 0, buttonMat);
		GameObject syncPrefO = Child("Sync Pref On", cheats.transform, buttonMat, 1.2f, 0.6f).gameObject;
		GameObject syncTimerO = Child("Sync Timer On", cheats.transform, buttonMat, 1.2f, -0.6f).gameObject;
		Renderer[] highlights = new Renderer[10];
		// The index is joystickSelect's slot. Slots 0 and 6 have no button, and 8 and 9 are the
		// cheats' reset and unlock buttons.
		GameObject[] slots = { null, buyO, textToggleO, gardenO, manualO, quitO, null, resumeO, resetO, unlockO };
		for (int i = 0; i < 10; i++)
		{
			// A highlight sits 0.1 along z from its button, in the button's space. A slot with no
			// button gets its highlight under the menu, named with its index. All highlights start
			// hidden.
			Transform at = slots[i] != null ? slots[i].transform : menuT;
			highlights[i] = Child(slots[i] != null ? "Selected" : "Selected " + i, at, highlightMat, 0, 0, 0.1f);
			highlights[i].enabled = false;
		}
		// Moves slot 6's highlight to the free grid spot left of Resume; slot 0's stays at the
		// menu centre.
		if (slots[6] == null) highlights[6].transform.localPosition = new Vector3(-1.2f, -1.1f, 0.1f);
		// credits screen, shown while paused
		GameObject creditsO = Build.Obj("Credits Screen", camT, 0, 0, 1);
		TextMesh creditsM = Build.Text(Build.Obj("Credits", creditsO.transform), "", 0.1f);
		TextMesh instructionsM = Build.Text(Build.Obj("Instructions", creditsO.transform), "", 0.08f);
		Build.Rend(creditsM.gameObject, textMat);
		Build.Rend(instructionsM.gameObject, textMat);
		// Sits 3 behind the credits text, at z 4 from the camera, turned -90 degrees about x.
		Transform backgroundT = Child("Background", creditsO.transform, Build.Mat("background", new Color(0, 0, 0, 0.6f)), 0, 0, 3).transform;
		backgroundT.localEulerAngles = new Vector3(-90, 0, 0);

		// speech
		GameObject textO = Build.Obj("Text", uiT, 0, 0, 2);
		GameObject speechO = Build.Obj("Speech", textO.transform);
		Build.Text(speechO, "", 0.2f);
		Renderer speechR = Build.Rend(speechO, textMat);

		// title and logo
		GameObject titleO = Build.Obj("Title", uiT, 0, 0, 3);
		// The title animation holds open at 3 s and close at 1 s.
		Animation logoA = Build.Anim(titleO, "open", 3f, "close", 1f);
		Transform titleT = titleO.transform;
		Renderer logoR = Child("Logo", titleT, Build.Mat("logo", new Color(0.8f, 0.3f, 0.5f)));
		Renderer titleR = Child("Title Text", titleT, Build.Mat("title", Color.white), 0, 1);
		Build.Text(titleR.gameObject, "a garden of twelve flowers", 0.2f);
		Renderer nameR = Child("Name", titleT, Build.Mat("name", Color.white), 0, -1);
		Build.Text(nameR.gameObject, "tap to start", 0.1f);
		Renderer hintR = Child("Hint", titleT, Build.Mat("hint", Color.white), 0, -2);
		Renderer lightR = Child("Light", titleT, Build.Mat("light", Color.white), 0, 0, -0.5f);

		// border: dot templates (destroyed after cloning) and the four sides
		GameObject border = Build.Obj("Border", uiT, 0, 0, 1.5f);
		Transform topT = Build.Obj("Top", border.transform).transform;
		Transform rightT = Build.Obj("Right", border.transform).transform;
		Transform bottomT = Build.Obj("Bottom", border.transform).transform;
		Transform leftT = Build.Obj("Left", border.transform).transform;
		GameObject dotHost = Build.Obj("Dot Host", uiT);
		GameObject dot = Build.Obj("Dot", dotHost.transform);
		Build.Rend(dot, dotMat);
		GameObject dotParent = Build.Obj("Dot Parent", dotHost.transform);

		// finger template: reach/fuzz and the focus rays
		GameObject fingers = Build.Obj("Fingers", uiT);
		GameObject finger = Build.Obj("Finger", fingers.transform, 0, 0, 1);
		Transform reachT = Build.Obj("reach", finger.transform).transform;
		Child("fuzz", reachT, Build.Mat("fuzz", new Color(1, 1, 1, 0)));
		GameObject focusO = Build.Obj("focus", finger.transform);
		reachFocus focusS = focusO.AddComponent<reachFocus>();
		Material rayMat = Build.Mat("rays", new Color(1, 1, 1, 0));
		// One ring, one ray and one dot; the ray's transform belongs to the same object as its
		// renderer.
		focusS.focusT = new Transform[] { Build.Obj("ring", focusO.transform).transform };
		focusS.raysR = new Renderer[] { Child("ray", focusO.transform, rayMat) };
		focusS.raysT = new Transform[] { focusS.raysR[0].transform };
		focusS.dotsR = new Renderer[] { Child("dot", focusO.transform, rayMat) };

		GameObject rateAlertO = Build.Obj("Rate Alert", uiT, 0, 0, 1);
		rateAlert alertS = rateAlertO.AddComponent<rateAlert>();
		alertS.ratesR = new Renderer[4];
		for (int i = 0; i < 4; i++) alertS.ratesR[i] = Child("Rate " + i, rateAlertO.transform, buttonMat);
		MotionBlur blurS = Build.Obj("Motion Blur", uiT).AddComponent<MotionBlur>();
		Child("Blush", uiT, blushMat, 0, 0, 4);

		// music mixer: every slot holds the dummy track (the 96 s base loop)
		GameObject mixerO = Build.Obj("-Music Mixer", uiT);
		AudioSource dummy = Build.Source(Build.Obj("Dummy Track", mixerO.transform), Build.Clip("base loop", 96f), true);
		MusicMixer mixerS = mixerO.AddComponent<MusicMixer>();
		MusicGUI guiS = mixerO.AddComponent<MusicGUI>();
		mixerS.mGUI = guiS;
		mixerS.mClips = new AudioClip[0];
		mixerS.mTracks = new AudioSource[30];
		// All 30 slots point at the one dummy AudioSource, and the clip list is empty.
		for (int i = 0; i < 30; i++) mixerS.mTracks[i] = dummy;
		mixerS.dummyTrack = dummy;
		mixerS.baseTrack = dummy;
		guiS.mixer = mixerS;
		focusS.mixerS = mixerS;

		// the scripts on /__UI, uiReach first (uiVisibility.Awake feeds it)
		ui.AddComponent<dontDestroyMe>();
		uiReach reachS = ui.AddComponent<uiReach>();
		uiTapping tapS = ui.AddComponent<uiTapping>();
		uiVisibility visS = ui.AddComponent<uiVisibility>();
		uiDisplay displayS = ui.AddComponent<uiDisplay>();
		uiScore scoreS = ui.AddComponent<uiScore>();
		uiConfig configS = ui.AddComponent<uiConfig>();
		joystickSelect joyS = ui.AddComponent<joystickSelect>();
		uiLayout layoutS = ui.AddComponent<uiLayout>();
		uiPulse pulseS = ui.AddComponent<uiPulse>();
		uiSystem systemS = ui.AddComponent<uiSystem>();
		uiSave saveS = ui.AddComponent<uiSave>();
		uiHelp helpS = ui.AddComponent<uiHelp>();
		uiTitle titleS = ui.AddComponent<uiTitle>();
		uiBorder borderS = ui.AddComponent<uiBorder>();
		uiCredits creditsS = ui.AddComponent<uiCredits>();
		ui.AddComponent<orientation>();
		screenshot shotS = ui.AddComponent<screenshot>();
		ui.AddComponent<rateMe>();
		ouyaPurchase purchaseS = ui.AddComponent<ouyaPurchase>();
		musicPulse beatS = ui.AddComponent<musicPulse>();
		beatS.mixerS = mixerS;
		focusS.pulseS = beatS;

		Color[] flowerColors = new Color[13];
		// Sine-based colours indexed 0..12 for uiReach; i = 0 gives (0.6, 0.5, 0.6).
		for (int i = 0; i < 13; i++) flowerColors[i] = new Color(0.6f + 0.4f * Mathf.Sin(i), 0.5f + 0.3f * Mathf.Sin(i * 2.1f), 0.6f + 0.3f * Mathf.Sin(i * 0.7f));
		reachS.borderS = borderS;
		reachS.fingerO = finger;
		reachS.flowerColors = flowerColors;
		reachS.uiCam = cam;
		reachS.rayMainMaterial = rayMat;
		// Room for ten fingers, with matching reach and focus slots.
		reachS.fingers = new Transform[10];
		reachS.reaches = new Transform[10];
		reachS.focusses = new reachFocus[10];
		reachS.mixerS = mixerS;

		tapS.configS = configS;
		tapS.screenShotS = shotS;
		tapS.uiCam = cam;
		tapS.uiMask = 1 << Build.UILayer;
		tapS.topViewR = topViewR;
		tapS.sideViewR = sideViewR;

		visS.borderS = borderS;
		visS.pauseButtonO = pauseO;
		visS.pauseButtonR = pauseR;
		visS.resumeButtonR = resumeR;
		visS.reachS = reachS;
		visS.nextButtonO = nextO;
		visS.switchButtonO = switchO;
		visS.scoreDisplayO = scoreO;
		visS.skipToGardenButtonO = skipO;
		// The four renderers that make up the score display: fill, climax and the two numbers.
		visS.scoreDisplayR = new Renderer[] { fillR, climaxR, delightM.GetComponent<Renderer>(), seedsM.GetComponent<Renderer>() };
		visS.menuButtonO = menuO;
		visS.screenshotButtonO = shotO;

		displayS.titleS = titleS;
		displayS.borderS = borderS;

		scoreS.borderS = borderS;
		scoreS.rateS = alertS;
		scoreS.blurS = blurS;
		scoreS.DelightNumberText = delightM;
		scoreS.SeedsNumberText = seedsM;
		scoreS.climaxR = climaxR;
		scoreS.blushMat = blushMat;

		configS.cheatsO = cheats;
		configS.creditsO = creditsO;
		configS.pauseO = menu;
		configS.toggleO = textOnO;
		configS.rezToggleO = rezOnO;
		configS.textO = textO;
		configS.uiS = visS;
		configS.uiTap = tapS;
		configS.titleS = titleS;
		configS.syncPrefO = syncPrefO;
		configS.syncTimerO = syncTimerO;
		configS.musicMixerS = mixerS;

		joyS.buttonR = highlights;
		joyS.buyButtonO = buyO;
		joyS.unlockButtonO = unlockO;
		joyS.quitButtonO = quitO;
		joyS.resetButtonO = resetO;
		joyS.rateButtonO = rateO;
		joyS.gardenButtonO = gardenO;
		joyS.rezButtonO = rezO;

		layoutS.uiCamera = cam;
		layoutS.pauseButtonT = pauseO.transform;
		layoutS.nextButtonT = nextO.transform;
		layoutS.skipToGardenButtonT = skipO.transform;
		layoutS.switchButtonT = switchO.transform;
		layoutS.scoreT = scoreO.transform;
		layoutS.scoreScaleT = pulsingT;
		layoutS.instructionsT = instructionsM.transform;
		layoutS.creditsT = creditsM.transform;
		layoutS.cheatsT = cheats.transform;
		layoutS.backgroundT = backgroundT;
		layoutS.screenshotButtonT = shotO.transform;
		layoutS.frameS = borderS;
		// Only the gamepad hint is listed here.
		layoutS.ouyaObjects = new GameObject[] { hintO };
		layoutS.buttonMat = buttonMat;

		pulseS.pulseS = beatS;
		pulseS.pulseTs = new Transform[] { pulsingT };

		systemS.joystickS = joyS;
		systemS.purchaseS = purchaseS;
		systemS.uiScoreS = scoreS;

		helpS.titleS = titleS;

		titleS.titleR = titleR;
		titleS.nameR = nameR;
		titleS.hintR = hintR;
		titleS.lightR = lightR;
		titleS.hideR = new Renderer[] { logoR };
		titleS.logoA = logoA;
		titleS.phrasesText = Phrases;

		borderS.dotO = dot;
		borderS.dotHostO = dotHost;
		borderS.dotParentO = dotParent;
		borderS.topT = topT;
		borderS.rightT = rightT;
		borderS.bottomT = bottomT;
		borderS.leftT = leftT;
		borderS.dotMat = dotMat;

		creditsS.creditsText = Credits;
		creditsS.instructionsM = instructionsM;
		creditsS.creditsM = creditsM;

		// input, speech
		GameObject inputO = Build.Obj("_input", uiT);
		inputO.AddComponent<cursor>();
		inputO.AddComponent<gamepad>().uiS = tapS;
		// uiSpeak goes on the Text object rather than the root, and its reference is then passed
		// to uiReach, uiTitle and uiSave.
		uiSpeak speakS = textO.AddComponent<uiSpeak>();
		speakS.textR = speechR;
		speakS.uiMats = new Material[] { buttonMat };
		speakS.blushMat = blushMat;
		reachS.speakS = speakS;
		titleS.speakS = speakS;
		saveS.speakS = speakS;
		// Receives uiConfig through the field named congifS.
		saveS.congifS = configS;
		saveS.systemS = systemS;

		// Only built when Editor is set; it receives the MusicGUI.
		if (Editor) Build.Obj("Switch On", uiT).AddComponent<switchOn>().mixerS = guiS;

		// A second root, not under __UI, so it keeps the default layer; it carries saveGame, b and
		// dontDestroyMe.
		GameObject system = new GameObject("_System");
		system.AddComponent<saveGame>();
		system.AddComponent<b>();
		system.AddComponent<dontDestroyMe>();
	}
}
