/*
 * Builds one flower level out of blank placeholder objects, starting from the flower's colour and
 * petal count. Flower(id) creates the camera rig, the tunnel object and its scripts, and a node
 * template. That template holds the petals, the bud positions, a bud from Bud, the decorations and
 * a super bud. It then builds the end of the tunnel and the touching, score, text, sound, music
 * and atmosphere objects. Nothing runs here; the wiring assignments near the end are what let the
 * components find each other. The id must be 1..12, since it indexes FlowerPetals and selects the
 * formation, tilt and colours.
 */
using UnityEngine;

/// <summary>
/// The flower levels 1..12: the tunnel with its node and bud templates, the camera rig, the
/// clock, touching, score, text, sound, music, atmosphere and sticks. Blank placeholder art.
/// </summary>
public static partial class Scenes
{
	// Petals per flower (index = flower ID, 0 unused).
	static readonly int[] FlowerPetals = { 6, 4, 5, 6, 7, 8, 5, 6, 7, 8, 6, 7, 8 };
	/// <summary>
	/// Sizes the ring of bud positions and is the paramA every formation type except 1 and 5 gets.
	/// </summary>
	const int BudsPerNode = 12;
	/// <summary>
	/// Length of one node along its local z. The anchor sits at its far end, and the petals, bud
	/// ring and super bud sit at its middle, z = 5.
	/// </summary>
	const float NodeLength = 10f;

	/// <summary>
	/// Spreads ids round a colour wheel: h runs from 0 to 12/13, and each channel is a sine shifted
	/// by about a third of a turn, so every channel stays within 0.2..1 with alpha 1. For id 0, h =
	/// 0 gives roughly (0.6, 0.95, 0.25).
	/// </summary>
	static Color FlowerColor(int id)
	{
		float h = id / 13f;
		return new Color(0.6f + 0.4f * Mathf.Sin(h * 6.28f), 0.6f + 0.4f * Mathf.Sin(h * 6.28f + 2.1f), 0.6f + 0.4f * Mathf.Sin(h * 6.28f + 4.2f));
	}

	static void Flower(int id)
	{
		Color color = FlowerColor(id);
		// The id indexes FlowerPetals, so an id outside 0..12 throws here. Flower 12 gets 8 petals
		// and flower 1 gets 4.
		int petalCount = FlowerPetals[id];
		RenderSettings.fog = true;
		// Multiplying a Color by 0.3 darkens the flower colour and also scales its alpha to 0.3.
		RenderSettings.fogColor = color * 0.3f;

		// Camera rig: travel moves the man, view sets the camera's local z.
		GameObject manO = Build.Obj("Camera Man", null, 0, 0, 1000);
		travel travelS = manO.AddComponent<travel>();
		GameObject camO = Build.Obj("Main Camera", manO.transform);
		camO.tag = "MainCamera";
		Camera cam = camO.AddComponent<Camera>();
		cam.farClipPlane = 300f;
		// A child of the camera, 1.5 below and 2 ahead of it, so it moves with the view.
		Build.Obj("Seed Target", camO.transform, 0, -1.5f, 2);
		// Dark starts as opaque black and Bright as fully transparent white. Both sit half a unit
		// in front of the camera, and fadeFlower receives both below.
		Renderer darkR = Build.Rend(Build.Obj("Dark", camO.transform, 0, 0, 0.5f), new Color(0, 0, 0, 1));
		Renderer brightR = Build.Rend(Build.Obj("Bright", camO.transform, 0, 0, 0.5f), new Color(1, 1, 1, 0));
		camO.AddComponent<parentToMe>().childT = new Transform[] { darkR.transform, brightR.transform };

		// The tunnel; initTunnel first, its Awake hides the tunnel until story starts it.
		GameObject tunnelO = Build.Obj("Tunnel");
		tunnelO.AddComponent<initTunnel>();
		petals petalsS = tunnelO.AddComponent<petals>();
		initPetals initS = tunnelO.AddComponent<initPetals>();
		createTunnel createS = tunnelO.AddComponent<createTunnel>();
		budFormation formS = tunnelO.AddComponent<budFormation>();
		openNode openS = tunnelO.AddComponent<openNode>();
		tunnelMan manS = tunnelO.AddComponent<tunnelMan>();
		shapeTunnel shapeS = tunnelO.AddComponent<shapeTunnel>();
		tunnelO.AddComponent<tunnelMotion>();
		view viewS = tunnelO.AddComponent<view>();
		viewS.viewV = new Vector3[] { new Vector3(60, 0, 20), new Vector3(64, -1, 25), new Vector3(68, -2, 30), new Vector3(72, -3, 35) };

		petalsS.petalS = initS;
		// One material per flower id 0..12, so any flower's colour is available. myMaterials only
		// gets petalCount empty slots here.
		petalsS.flowerMaterials = new Material[13];
		for (int i = 0; i < 13; i++)
			petalsS.flowerMaterials[i] = Build.Mat("flower" + i, FlowerColor(i));
		petalsS.myMaterials = new Material[petalCount];
		openS.flowerColor = color;
		// Wraps after the last flower: id 12 gives FlowerColor(1), and id 5 gives FlowerColor(6).
		openS.nextFlowerColor = FlowerColor(id % 12 + 1);
		// Only flower 12 gets rainbow colours, one per petal, taken from flowers 1..8. Every other
		// flower gets an empty array rather than null.
		openS.rainbowColors = new Color[id == 12 ? petalCount : 0];
		for (int i = 0; i < openS.rainbowColors.Length; i++)
			openS.rainbowColors[i] = FlowerColor(i + 1);

		// Bud formations vary by flower: spirals need paramA = buds per node.
		formS.formType = (id - 1) % 7;
		// formType cycles 0..6 with the id; ids 1 and 8 give 0, and id 12 gives 4. Types 1 and 5,
		// which are ids 2, 6 and 9, get paramA 3; all others get BudsPerNode.
		formS.paramA = formS.formType == 1 || formS.formType == 5 ? 3 : BudsPerNode;
		formS.paramB = 2;

		GameObject aimerO = Build.Obj("Aimer", tunnelO.transform);
		// A small tilt that differs per flower; for example, id 5 gives (2, 1.5, 0) degrees.
		// createTunnel receives it as aimerT.
		aimerO.transform.localEulerAngles = new Vector3(id % 3, (id % 4) * 1.5f, 0);

		// The node template.
		GameObject nodeO = Build.Obj("Node", tunnelO.transform);
		node nodeS = nodeO.AddComponent<node>();
		createBuds budsS = nodeO.AddComponent<createBuds>();
		decorations decoS = nodeO.AddComponent<decorations>();
		// Marks the node's far end; endOfTunnel receives it as anchorT.
		GameObject anchorO = Build.Obj("Anchor", nodeO.transform, 0, 0, NodeLength);
		GameObject flowerO = Build.Obj("flower" + id, nodeO.transform);
		initS.petalsR = new Renderer[petalCount];
		for (int i = 0; i < petalCount; i++)
		{
			// Petals are centred in equal slices. With 6 petals, petal 0 sits at 30 degrees, 4
			// units out and mid-node. It is turned about z by the same angle, so each petal faces
			// outwards.
			float a = (i + 0.5f) * 2f * Mathf.PI / petalCount;
			GameObject petalO = Build.Obj("Petal " + i, flowerO.transform, 4f * Mathf.Cos(a), 4f * Mathf.Sin(a), NodeLength * 0.5f);
			petalO.transform.localEulerAngles = new Vector3(0, 0, a * Mathf.Rad2Deg);
			// Every petal shares flowerMaterials[id], so changing that one material recolours all
			// of them; initPetals keeps the renderers.
			initS.petalsR[i] = Build.Rend(petalO, petalsS.flowerMaterials[id]);
		}
		GameObject budsO = Build.Obj("Buds", nodeO.transform);
		// Build.Obj copies the parent's layer, and the node has the default layer, so Buds is
		// moved to BudLayer here. The bud made under it then inherits that layer.
		budsO.layer = Build.BudLayer;
		GameObject ringO = Build.Obj("Bud Ring", nodeO.transform);
		budsS.budPos = new Transform[BudsPerNode];
		// No buds exist yet; myBudO below is the template createBuds receives.
		budsS.buds = new GameObject[0];
		for (int i = 0; i < BudsPerNode; i++)
		{
			// Twelve positions every 30 degrees, 2.5 units out at mid-node. Each is turned a - 90
			// degrees about z, so position 0 at (2.5, 0, 5) is turned -90.
			float a = i * 2f * Mathf.PI / BudsPerNode;
			Transform posT = Build.Obj("Bud Pos " + i, ringO.transform, 2.5f * Mathf.Cos(a), 2.5f * Mathf.Sin(a), NodeLength * 0.5f).transform;
			posT.localEulerAngles = new Vector3(0, 0, a * Mathf.Rad2Deg - 90f);
			budsS.budPos[i] = posT;
		}
		budsS.myBudO = Bud(budsO.transform, color, id);

		GameObject decoO = Build.Obj("Decorations", nodeO.transform);
		decoS.decorationsT = decoO.transform;
		for (int i = 0; i < 3; i++)
		{
			// Three ornaments step across and along the node: x 3.5, 0 and -3.5 at z 2, 5 and 8.
			// Each orientLike gets the camera as refT.
			GameObject ornO = Build.Obj("Ornament " + i, decoO.transform, 3.5f - 3.5f * i, 3.5f, 2f + 3f * i);
			Build.Rend(ornO, color * 0.8f);
			orientLike orientS = ornO.AddComponent<orientLike>();
			orientS.myT = ornO.transform;
			orientS.refT = camO.transform;
		}
		decoS.stageDecorations = new GameObject[4];
		// Four stage groups of two ornaments each, 3.5 below the axis at x -2 and 2, stepping one
		// unit further along per stage. Their colour runs from the flower colour at stage 0 to
		// white at stage 3 (s / 3f).
		for (int s = 0; s < 4; s++)
		{
			GameObject stageO = Build.Obj("Stage " + s, decoO.transform);
			for (int i = 0; i < 2; i++)
				Build.Rend(Build.Obj("Stage Ornament " + i, stageO.transform, i * 4f - 2f, -3.5f, 3f + s), Color.Lerp(color, Color.white, s / 3f));
			decoS.stageDecorations[s] = stageO;
		}
		// Sits 3 above the axis at mid-node and starts inactive. It carries a cold look and a
		// pulsing hot look, and the node receives it as superBudS.
		GameObject superO = Build.Obj("Super Bud", nodeO.transform, 0, 3, NodeLength * 0.5f);
		superBud superS = superO.AddComponent<superBud>();
		superO.AddComponent<budDummy>();
		superS.coldR = Build.Rend(Build.Obj("Cold", superO.transform), new Color(0.6f, 0.8f, 1f));
		superS.hotR = Build.Rend(Build.Obj("Hot", superO.transform), new Color(1f, 0.5f, 0.3f));
		superS.hotR.gameObject.AddComponent<pulsate>();
		superS.flowerColor = color;
		superO.SetActive(false);
		nodeS.superBudS = superS;

		// End of the tunnel, particles and sparkles ride along the nodes.
		GameObject endO = Build.Obj("End of Tunnel", tunnelO.transform);
		endOfTunnel endS = endO.AddComponent<endOfTunnel>();
		endS.anchorT = anchorO.transform;
		GameObject planeParentO = Build.Obj("End Plane", endO.transform);
		endS.endPlaneParentT = planeParentO.transform;
		// A plane in the darkened flower colour; fadeFlower receives it as endR.
		Renderer endR = Build.Rend(Build.Obj("Plane", planeParentO.transform), color * 0.3f);
		GameObject particlesO = Build.Obj("Tunnel Particles", tunnelO.transform);
		Build.Particles(particlesO);
		Build.Rend(particlesO, color);
		tunnelParticles particlesS = particlesO.AddComponent<tunnelParticles>();
		particlesS.flowerColor = color;
		GameObject sparklesO = Build.Obj("Sparkles", tunnelO.transform);
		Build.Particles(sparklesO);
		sparklesO.AddComponent<sparkles>();

		// Ten nodes are made from the template above, using the aimer, end, travel and particles
		// handed over here.
		createS.numberOfNodes = 10;
		createS.myNode = nodeO;
		createS.aimerT = aimerO.transform;
		createS.tunnelEndS = endS;
		createS.travelS = travelS;
		createS.particlesS = particlesS;

		// The flower's systems.
		musicTime timeS = Build.Obj("Time").AddComponent<musicTime>();
		GameObject touchO = Build.Obj("Touching");
		arousal arousalS = touchO.AddComponent<arousal>();
		touchBuds touchS = touchO.AddComponent<touchBuds>();
		arousalVector vectorS = touchO.AddComponent<arousalVector>();
		respond respondS = touchO.AddComponent<respond>();
		collect collectS = touchO.AddComponent<collect>();
		delight delightS = Build.Obj("_Score").AddComponent<delight>();
		GameObject textO = Build.Obj("Text");
		story storyS = textO.AddComponent<story>();
		speakInterface speakS = textO.AddComponent<speakInterface>();
		// Placed with the camera man at z 1000.
		GameObject soundO = Build.Obj("Sound", null, 0, 0, 1000);
		soundMan soundS = soundO.AddComponent<soundMan>();
		soundS.shapeSource = Build.Source(soundO, Build.Clip("shape", 3f), false);

		GameObject musicO = Build.Obj("Music");
		MixerInterface mixS = musicO.AddComponent<MixerInterface>();
		arousalMixer arMixS = musicO.AddComponent<arousalMixer>();
		mixS.trackAdd = 5;
		mixS.localTracks = new AudioSource[9];
		for (int i = 0; i < 9; i++)
		{
			// Slot 5 is the base loop (4233600 samples); the layers loop in halves or quarters of it.
			float seconds = i == 0 ? 96f : (i % 2 == 0 ? 48f : 24f);
			mixS.localTracks[i] = Build.Source(Build.Obj("Track " + (i + 5), musicO.transform), Build.Clip("flower" + id + " track " + (i + 5), seconds), true);
		}
		// The base track is slot 0 of the local array.
		mixS.localBaseTrack = mixS.localTracks[0];
		arMixS.arousalS = arousalS;
		arMixS.firstID = 5;

		GameObject atmoO = Build.Obj("Atmosphere");
		fadeFlower fadeS = atmoO.AddComponent<fadeFlower>();
		loadGarden loadS = atmoO.AddComponent<loadGarden>();
		atmoO.AddComponent<blush>();

		// Wiring.
		storyS.tunnelO = tunnelO;
		storyS.phrasesText = Phrases;
		speakS.foreplayDoneLine = "the first petals open";
		timeS.musicS = mixS;
		timeS.travelS = travelS;
		timeS.endS = endS;
		timeS.openS = openS;
		timeS.tunnelS = createS;
		touchS.openS = openS;
		touchS.mixerS = arMixS;
		touchS.arousalS = arousalS;
		touchS.vectorS = vectorS;
		touchS.collectS = collectS;
		touchS.timeS = timeS;
		// 1 << 8 = 256, a mask holding BudLayer only.
		touchS.budMask = 1 << Build.BudLayer;
		arousalS.tunnelS = manS;
		arousalS.delightS = delightS;
		arousalS.mixerS = arMixS;
		arousalS.fadeS = fadeS;
		arousalS.loadS = loadS;
		arousalS.speakS = speakS;
		respondS.speakS = speakS;
		respondS.phrasesText = Phrases;
		delightS.arousalS = arousalS;
		delightS.arousalVectorS = vectorS;
		delightS.respondS = respondS;
		delightS.petalFactor = 1f;
		particlesS.delightS = delightS;
		shapeS.delightS = delightS;
		shapeS.viewS = viewS;
		shapeS.soundS = soundS;
		shapeS.mixerS = arMixS;
		shapeS.speakS = speakS;
		fadeS.loadS = loadS;
		fadeS.speakS = speakS;
		fadeS.darkR = darkR;
		fadeS.brightR = brightR;
		fadeS.endR = endR;
		loadS.delightS = delightS;
		loadS.collectS = collectS;
		loadS.musicS = mixS;

		// Two sticks act as fingers.
		Build.Joysticks(2).touchS = touchS;
	}

	/// <summary>
	/// The bud template (layer 8): closed, cold, aroused and teasing looks, nine blooms, a seed,
	/// the pop with its burst, and particles for cold and heavenly touches.
	/// </summary>
	static GameObject Bud(Transform parent, Color color, int id)
	{
		GameObject budO = Build.Obj("Bud", parent);
		// Set here too, so the bud is on BudLayer whatever parent it is given.
		budO.layer = Build.BudLayer;
		// This collider is on BudLayer, the layer touchBuds' mask selects.
		Build.Sphere(budO, 0.8f);
		Build.Source(budO, null, false);
		budTouch budS = budO.AddComponent<budTouch>();
		budS.closedR = Build.Rend(Build.Obj("Closed", budO.transform), color * 0.7f);
		budS.coldR = Build.Rend(Build.Obj("Cold", budO.transform), new Color(0.6f, 0.8f, 1f));
		GameObject openO = Build.Obj("Open", budO.transform);
		// Two named states on the Open child: open at 1 s and tease at 2 s.
		budS.openAnim = Build.Anim(openO, "open", 1f, "tease", 2f);
		budS.arousedR = Build.Rend(Build.Obj("Aroused", openO.transform), color);
		budS.teaseR = new Renderer[2];
		for (int i = 0; i < 2; i++)
			budS.teaseR[i] = Build.Rend(Build.Obj("Tease " + i, openO.transform), Color.Lerp(color, Color.white, 0.5f));
		GameObject buddiesO = Build.Obj("Buddies", budO.transform);
		budS.budAnim = Build.Anim(buddiesO, "bloom", 1.5f);
		budS.openR = new Renderer[9];
		for (int i = 0; i < 9; i++)
			budS.openR[i] = Build.Rend(Build.Obj("Buddy " + i, buddiesO.transform), Color.Lerp(color, Color.white, i / 9f));
		budS.grabR = Build.Rend(Build.Obj("Seed", budO.transform), new Color(0.9f, 0.8f, 0.3f));
		GameObject bloomO = Build.Obj("Bloom", budO.transform);
		bloomPop popS = bloomO.AddComponent<bloomPop>();
		popS.burstP = Build.Particles(Build.Obj("Burst", bloomO.transform));
		budS.bloomO = bloomO;
		budS.coldTouchP = Build.Particles(Build.Obj("Cold Touch", budO.transform));
		budS.heavenlyP = Build.Particles(Build.Obj("Heavenly", budO.transform));
		budS.touchSounds = new AudioClip[] { Build.Clip("touch 0", 0.4f), Build.Clip("touch 1", 0.4f) };
		budS.popSounds = new AudioClip[] { Build.Clip("pop 0", 0.3f), Build.Clip("pop 1", 0.3f) };
		budS.coldSound = Build.Clip("cold", 0.5f);
		budS.coldSounds = new AudioClip[0];
		// Hides the cold, aroused, seed and both tease looks, so the template starts with the
		// closed look and the nine buddies showing.
		foreach (Renderer r in new Renderer[] { budS.coldR, budS.arousedR, budS.grabR, budS.teaseR[0], budS.teaseR[1] })
			r.enabled = false;
		return budO;
	}
}
