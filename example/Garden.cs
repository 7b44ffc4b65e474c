/*
 * Builds the garden level around (0, 0, 1000): a turning and tilting camera rig, garden sounds,
 * and the temple with three rings per flower. It also builds the music, the exit and fade objects,
 * thirteen frames with domes plus a big dome, the score objects and a help arrow. Dial positions
 * come from At and Around, which turn a point r units out by (f - 1) * 30 degrees about y.
 * bigButton is the hub: it gets the camera, selector, domes, fade, loader, exit, music and
 * materials, and finally showScore. The arrow is linked into level 0's uiHelp only if /__UI
 * exists.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Level 13, the garden: twelve framed flowers on a dial around the temple, built around (0, 0, 1000).
	/// Flower f sits at (f - 1) * 30 degrees, 9.2 units out, where the top-view camera looks.
	/// showScore is added last, after everything it looks up.
	/// </summary>
	static void Garden()
	{
		// Colours and offsets for flowers 1..12; index 0 keeps default values. Offsets step a
		// quarter across and a third down, in four columns and three rows. For f = 5 the colour is
		// (1, 0.45, 0.62) and the offset is (0, -0.3333).
		Color[] colors = new Color[13];
		Vector2[] offsets = new Vector2[13];
		for (int f = 1; f < 13; f++)
		{
			colors[f] = new Color(f % 3 * 0.4f + 0.2f, f % 4 * 0.25f + 0.2f, 1f - f / 13f);
			offsets[f] = new Vector2(0.25f * ((f - 1) % 4), -0.3333f * ((f - 1) / 4));
		}
		Material framesMat = Build.Mat("frames", Color.white), burstMat = Build.Mat("burst", Color.white);

		GameObject baseO = Build.Obj("Camera Base", null, 0, 0, 1000);
		cameraControl control = baseO.AddComponent<cameraControl>();
		cameraMotion motion = baseO.AddComponent<cameraMotion>();
		Transform turner = Build.Obj("turner", baseO.transform).transform;
		// The tilter sits 8 up and 9.2 out, over flower 1's bearing. The camera sits 30 back along
		// the tilter's z.
		Transform tilter = Build.Obj("tilter", turner, 0, 8, 9.2f).transform;
		GameObject camO = Build.Obj("Main Camera", tilter, 0, 0, -30);
		camO.tag = "MainCamera";
		Camera cam = camO.AddComponent<Camera>();
		cam.orthographic = true;
		// An orthographic size of 6 shows 12 units from top to bottom.
		cam.orthographicSize = 6;
		cam.far = 115;
		control.lookerT = Build.Obj("looker", baseO.transform).transform;
		control.turnerT = motion.turnerT = turner;
		control.tilterT = motion.tilterT = tilter;
		control.frameR = Build.Rend(Build.Obj("frame", camO.transform, 0, 0, 2), framesMat);
		Transform burstT = Build.Obj("burst", camO.transform, 0, 0, 3).transform;
		Build.Rend(burstT.gameObject, burstMat);
		// Turned after its children are made: Build.Obj keeps a new child's world rotation.
		tilter.localEulerAngles = new Vector3(90, 0, 0);

		GameObject soundO = Build.Obj("Sound", null, 0, 0, 1000);
		gardenSounds sound = soundO.AddComponent<gardenSounds>();
		// Turn and birds loop; rate and dome play once.
		sound.turnSource = Build.Source(Build.Obj("Turn", soundO.transform), Build.Clip("turn", 2), true);
		sound.birdSource = Build.Source(Build.Obj("Birds", soundO.transform), Build.Clip("birds", 10), true);
		sound.rateSource = Build.Source(Build.Obj("Rate", soundO.transform), Build.Clip("rate", 1), false);
		sound.domeSource = Build.Source(Build.Obj("Dome", soundO.transform), Build.Clip("dome", 1), false);
		control.soundS = sound;

		GameObject temple = Build.Obj("Garden Temple", null, 0, 0, 1000);
		Transform rings = Build.Obj("rings", Build.Obj("garden_temple", temple.transform).transform).transform;
		for (int f = 1; f < 13; f++)
			for (int r = 1; r < 4; r++)
				Build.Rend(At("Ring" + f + r, rings, f, 5 + r * 0.6f, 1), colors[f]);
		control.coverR = Build.Rend(Build.Obj("cover", temple.transform, 0, 4, 0), Color.gray);
		Material centerMat = Build.Mat("center", Color.white);
		Build.Rend(Build.Obj("center", temple.transform), centerMat);

		GameObject musicO = Build.Obj("Music in Garden", null, 0, 0, 1000);
		MixerInterface mix = musicO.AddComponent<MixerInterface>();
		mix.trackAdd = 20;
		mix.localTracks = new AudioSource[3];
		string[] tracks = { "Garden Base", "Garden Melody", "Garden Party" };
		for (int i = 0; i < 3; i++)
			mix.localTracks[i] = Build.Source(Build.Obj(tracks[i], musicO.transform), Build.Clip(tracks[i], 96 >> i), true);
		mix.localBaseTrack = mix.localTracks[0];
		gardenMusic music = musicO.AddComponent<gardenMusic>();

		GameObject exitO = Build.Obj("Sounds for Garden Exit", null, 0, 0, 1000);
		gardenExit exit = exitO.AddComponent<gardenExit>();
		exit.exitAudio = Build.Source(exitO, Build.Clip("garden exit", 3), false);

		GameObject fadeO = Build.Obj("Fade", null, 0, 0, 1000);
		fadeGarden fade = fadeO.AddComponent<fadeGarden>();
		fade.loadS = fadeO.AddComponent<flowerLoader>();
		// Dark starts fully transparent and disabled, while Bright is opaque white.
		fade.darkR = Build.Rend(Build.Obj("Dark", fadeO.transform), new Color(0, 0, 0, 0));
		fade.darkR.enabled = false;
		fade.brightR = Build.Rend(Build.Obj("Bright", fadeO.transform), Color.white);

		GameObject buttons = Build.Obj("Buttons", null, 0, 0, 1000);
		bigButton big = buttons.AddComponent<bigButton>();
		cameraCloser closer = buttons.AddComponent<cameraCloser>();
		frameDomes domes = buttons.AddComponent<frameDomes>();
		closer.burstT = burstT;
		domes.flowerColors = colors;
		domes.frameS = new selector[13];
		for (int f = 0; f < 13; f++)
		{
			// Frame 0 sits at the centre (radius 0) and gets no picture. Frames 1..12 sit 9.2 out
			// with a picture in their colour. Every frame, 0 included, gets a dome.
			GameObject frame = At("Frame" + f, buttons.transform, f, f > 0 ? 9.2f : 0, 0);
			domes.frameS[f] = Dome(frame, sound);
			if (f > 0) Build.Rend(Build.Obj("picture", frame.transform), colors[f]);
		}
		// The big dome opens over the selected frame; it turns with the dial, so it stays under the
		// top-view camera, and its collider is the sensor a tap on the selected frame hits.
		GameObject bigDome = Build.Obj("Big Dome", turner, 0, 0.5f, 9.2f);
		// A flat 4 × 0.5 × 4 box.
		Build.Box(bigDome, new Vector3(4, 0.5f, 4));
		selector dome = Dome(bigDome, sound);
		dome.highlightR = Build.Rend(Build.Obj("highlight", bigDome.transform, 0, 0.1f, 0), Color.white);
		dome.colorOffsets = offsets;
		dome.centerMat = centerMat;
		dome.darkColor = new Color(0.3f, 0.3f, 0.35f);
		control.buttonS = big;
		big.tilterT = tilter;
		big.closerS = closer;
		big.loaderS = fade.loadS;
		big.fadeS = fade;
		big.exitS = exit;
		big.cameraS = control;
		big.selectorS = dome;
		big.domeS = domes;
		big.musicS = music;
		big.framesMat = framesMat;
		big.burstMat = burstMat;
		// Thirteen zero offsets, one per frame index.
		big.frameTexPos = new Vector2[13];

		GameObject scoreO = Build.Obj("_Score", null, 0, 0, 1000);
		gardenScore gardens = scoreO.AddComponent<gardenScore>();
		columnScore columns = scoreO.AddComponent<columnScore>();
		rateScore rate = scoreO.AddComponent<rateScore>();
		kissScore kiss = scoreO.AddComponent<kissScore>();
		gardens.soundS = sound;
		gardens.gardensR = new Renderer[13];
		columns.columnsT = new Transform[13];
		columns.camMotionS = motion;
		columns.domesS = domes;
		// Columns grow along their local z, which this parent turns upwards.
		Transform columnsT = Build.Obj("Columns", scoreO.transform).transform;
		for (int f = 1; f < 13; f++)
		{
			// The garden renderers sit 14 out on each flower's bearing.
			gardens.gardensR[f] = Build.Rend(At("Garden" + f, scoreO.transform, f, 14, 0), Color.green);
			// Around(1, 12, 0) is (0, 0, 12), so column 1 goes to (0, -12, 0) in Columns. The -90
			// degree turn below carries it to (0, 0, 12), flower 1's bearing, and points its local
			// z up.
			Vector3 p = Around(f, 12, 0);
			columns.columnsT[f] = Build.Rend(Build.Obj("Column" + f, columnsT, p.x, -p.z, 0), colors[f]).transform;
		}
		columnsT.localEulerAngles = new Vector3(-90, 0, 0);
		Transform rateT = Build.Obj("Rate Score", scoreO.transform).transform;
		rate.camRateScoreT = kiss.camRateScoreT = rateT;
		rate.camManT = camO.transform;
		rate.camFrameR = Build.Rend(Build.Obj("Cam Frame", rateT, 0, 0, 1), Color.white);
		rate.confetti = Build.Particles(Build.Obj("Confetti", scoreO.transform));
		rate.frameTexPos = new Vector2[13];
		rate.soundS = sound;
		kiss.heartT = Build.Obj("Heart", scoreO.transform).transform;
		Build.Rend(Build.Obj("frame_Heart", kiss.heartT), Color.red);
		// Rises from 0 to 1 by time 0.7, then settles to 0.8 at time 1.
		kiss.heartCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 1), new Keyframe(1, 0.8f));
		kiss.flowerColors = colors;
		kiss.fadeS = fade;

		introText intro = Build.Obj("Text", null, 0, 0, 1000).AddComponent<introText>();
		intro.phrasesText = Phrases;
		rate.introS = intro;

		GameObject particlesO = Build.Obj("Garden Particles", null, 0, 5, 1000);
		Build.Particles(particlesO);
		Build.Rend(particlesO, Color.white);
		particlesO.AddComponent<gardenParticles>().kissS = kiss;

		Build.Joysticks(4).gardenS = control;

		// The arrow spins in the UI camera's screen plane; level 0's uiHelp points at each garden's arrow.
		GameObject arrowO = Build.Obj("Help Arrow", null, 0, 0, 2);
		dialArrow arrow = arrowO.AddComponent<dialArrow>();
		arrow.myR = Build.Rend(arrowO, new Color(1, 1, 1, 0));
		// Looked up as a root object by path. Without level 0 there is no uiHelp, and the arrow
		// stays unlinked.
		GameObject ui = GameObject.Find("/__UI");
		uiHelp help = ui ? ui.GetComponent<uiHelp>() : null;
		if (help) help.dialS = arrow;

		big.scoreS = scoreO.AddComponent<showScore>();
	}

	/// <summary>An object at flower f's bearing, r units out from the parent's centre, at height y.</summary>
	static GameObject At(string name, Transform parent, int f, float r, float y)
	{
		Vector3 p = Around(f, r, y);
		return Build.Obj(name, parent, p.x, p.y, p.z);
	}

	static Vector3 Around(int f, float r, float y)
	{
		// Turns (0, y, r) about y; for example, f = 4 is 90 degrees and gives about (r, y, 0).
		return Quaternion.Euler(0, (f - 1) * 30, 0) * new Vector3(0, y, r);
	}

	/// <summary>A dome: a selector with open/close shield animations and a shield renderer.</summary>
	static selector Dome(GameObject go, gardenSounds sound)
	{
		// The dome's animation holds open and close states of 1 s each, and a gray shield sits 0.2
		// above the dome.
		selector s = go.AddComponent<selector>();
		s.shieldA = Build.Anim(go, "open", 1f, "close", 1f);
		s.shieldR = new[] { Build.Rend(Build.Obj("shield", go.transform, 0, 0.2f, 0), Color.gray) };
		s.soundS = sound;
		return s;
	}
}
