using System.Globalization;
using UnityEngine;
using Xunit;

public class GardenTests
{
	// The garden after the title tap with flowers 1..3 open: the dial starts on flower 3, seen from the top.
	static Host Dial()
	{
		Host host = TestHost.New();
		PlayerPrefs.SetInt("unlocked", 3);
		PlayerPrefs.SetFloat("delight", 30f);
		host.Run(2f);
		host.Do("click 512 384");
		host.Run(2.5f);
		return host;
	}

	// Pairs of (seconds to run first, command); a null command only runs.
	static void Steps(Host host, params object[] steps)
	{
		for (int i = 0; i < steps.Length; i += 2)
		{
			host.Run((float)steps[i]);
			if (steps[i + 1] != null) host.Do((string)steps[i + 1]);
		}
	}

	static void Click(Host host, string button)
	{
		Vector3 p = TestHost.Find<uiTapping>("/__UI").uiCam.WorldToScreenPoint(GameObject.Find("/__UI/" + button).transform.position);
		host.Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, p.y));
	}

	[Fact]
	public void DragStickAndSwitchTurnTheDialOpenItsDomeAndChangeTheView()
	{
		Host host = Dial();
		bigButton button = TestHost.Find<bigButton>("/Buttons");
		cameraControl control = TestHost.Find<cameraControl>("/Camera Base");
		Assert.Equal(3, button.GetFrameSelected());
		// dragged clockwise round the centre the dial turns back a flower; the release snaps to it
		Steps(host, 0f, "press 712 384", 0.15f, "move 705 332", 0.15f, "move 685 284", 0.2f, "release", 1.5f, null);
		Assert.Equal(2, button.GetFrameSelected());
		Assert.Equal(30f, control.turnerT.localEulerAngles.y, 0);
		Transform dome = GameObject.Find("/Camera Base/turner/Big Dome").transform;
		Assert.False(dome.Find("shield").renderer.enabled);
		Assert.Equal(0.25f, dome.Find("highlight").renderer.material.mainTextureOffset.x, 3);
		Assert.True(GameObject.Find("/Buttons/Frame2/shield").renderer.enabled);
		// a short tap spins the help arrow
		Steps(host, 0f, "click 300 200", 0.5f, null);
		Assert.True(GameObject.Find("/Help Arrow").renderer.enabled);
		// a stick held to the left turns the dial on to flower 3
		Steps(host, 1.5f, "axis JoyHor0 -1", 1f, "axis JoyHor0 0", 1.5f, null);
		Assert.Equal(3, button.GetFrameSelected());
		// the switch button tilts into the side view under the cover; a two-finger slide goes back
		Click(host, "Switch Button");
		host.Run(1.5f);
		Assert.True(control.coverR.enabled);
		Assert.False(control.frameR.enabled);
		Assert.InRange(control.tilterT.localEulerAngles.x, 19f, 21f);
		Steps(host, 1f, "touches 400 300 600 300", 0.3f, "touches 450 300 650 300", 0.3f, "touches", 2.5f, null);
		Assert.False(control.coverR.enabled);
		Assert.True(control.frameR.enabled);
		Assert.Equal(-1f, control.tilterT.forward.y, 2);
		Assert.InRange(button.GetFrameSelected(), 1, 3);
		Assert.Empty(StandIn.Exceptions);
	}

	[Theory]
	[InlineData("Next")]
	[InlineData("tap on the frame")]
	public void EnteringZoomsInFadesToDarkFadesTheMusicAndLoadsTheFlower(string how)
	{
		Host host = Dial();
		Camera camera = Camera.main;
		AudioSource music = TestHost.Find<MusicMixer>("/__UI/-Music Mixer").mTracks[20];
		Assert.True(music.isPlaying);
		// zoomed out over the garden, the selected frame shows above the centre
		if (how == "Next") Click(host, "Next Button");
		else host.Do("click 512 561");
		host.Run(1.5f);
		Assert.InRange(camera.orthographicSize, 0.1f, 10f);
		Assert.True(GameObject.Find("/Fade/Dark").renderer.enabled);
		Assert.Equal(13, Application.loadedLevel);
		Assert.Empty(StandIn.Exceptions);
		host.Run(1.5f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("current"));
		Assert.False(PlayerPrefs.HasKey("delight"));
		host.Run(2f);
		Assert.InRange(music.volume, 0f, 0.5f);
	}

	[Fact]
	public void PauseHoldsTheGardenSoundsAndResumePlaysThemOn()
	{
		Host host = Dial();
		gardenSounds sounds = TestHost.Find<gardenSounds>("/Sound");
		Assert.True(sounds.birdSource.isPlaying);
		Click(host, "Pause Button");
		host.Run(1f);
		Assert.False(sounds.birdSource.isPlaying);
		Assert.False(sounds.rateSource.isPlaying);
		Click(host, "UI Camera/Pause Menu/Resume Button");
		host.Run(1f);
		Assert.True(sounds.birdSource.isPlaying);
		Assert.False(sounds.rateSource.isPlaying);
	}
}
