using UnityEngine;
using Xunit;

public class MusicTests
{
	// The garden after the title tap, the dial handed over (no score to show).
	static Host Garden(bool editor = false)
	{
		Host host = TestHost.New(2, editor);
		PlayerPrefs.SetInt("unlocked", 3);
		host.Run(2.5f);
		host.Do("click 512 384");
		host.Run(3f);
		return host;
	}

	static MusicMixer Mixer() { return TestHost.Find<MusicMixer>("/__UI/-Music Mixer"); }

	[Fact]
	public void GardenAndFlowerTracksPlayOnTheMixerClockAndTheOldLevelFadesOut()
	{
		Host host = Garden();
		MusicMixer mixer = Mixer();
		AudioSource gardenBase = mixer.mTracks[20];
		Assert.Equal("Garden Base", gardenBase.name);
		Assert.True(gardenBase.isPlaying && mixer.mTracks[21].isPlaying);
		Assert.InRange(gardenBase.timeSamples - mixer.BaseTime(), -882, 882);
		host.Do("click 963 61");
		// the garden's own first track (its trackAdd, 20) is kept out of the master fade
		host.Run(2.3f);
		Assert.True(gardenBase.volume > mixer.mTracks[21].volume + 0.1f);
		host.Run(7.7f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Null(GameObject.Find("/Music in Garden"));
		Assert.Same(mixer.dummyTrack, mixer.mTracks[20]);
		AudioSource flowerBase = mixer.mTracks[5];
		Assert.True(flowerBase.isPlaying);
		Assert.True(flowerBase.volume > 0.5f);
		Assert.InRange(flowerBase.timeSamples - mixer.BaseTime() % flowerBase.clip.samples, -882 * 2, 882 * 2);
		Assert.Empty(StandIn.Exceptions);
	}

	[Theory]
	[InlineData(1, 1f, 0)]       // a step of drift is left alone
	[InlineData(5, 0.989f, 0)]   // small drift bends the pitch
	[InlineData(20, 1f, 1)]      // large drift jumps to the clock
	public void SyncTrackBendsOrJumpsByDrift(int steps, float pitch, int jumped)
	{
		Garden();
		MusicMixer mixer = Mixer();
		AudioSource track = mixer.mTracks[20];
		int target = mixer.BaseTime() % track.clip.samples;
		track.timeSamples = target + steps * 882;
		mixer.SyncTrack(20);
		Assert.Equal(pitch, track.pitch, 3);
		Assert.Equal(jumped == 1 ? target : target + steps * 882, track.timeSamples);
	}

	[Fact]
	public void TracksFadeTowardTheirTargetAtAQuarterPerSecond()
	{
		Host host = Garden();
		MusicMixer mixer = Mixer();
		mixer.Music(22, true, 1f, true);
		host.Run(2f);
		Assert.InRange(mixer.mTracks[22].volume, 0.45f, 0.55f);
		mixer.Music(22, false, 0f, true);
		host.Run(1f);
		Assert.InRange(mixer.mTracks[22].volume, 0.2f, 0.3f);
		// a stopped track given a volume through the interface starts again and fades up to it
		mixer.mTracks[22].Stop();
		TestHost.Find<MixerInterface>("/Music in Garden").SetVolume(22, 1f);
		host.Run(2f);
		Assert.InRange(mixer.mTracks[22].volume, 0.45f, 0.55f);
	}

	[Fact]
	public void MonitorShowsTheTracksAndItsToggleStartsOne()
	{
		Host host = Garden(true);
		Assert.Contains(GUI.labels, l => l.Contains("Garden Base"));
		MusicMixer mixer = Mixer();
		Assert.False(mixer.mTracks[22].isPlaying);
		// track 22 is line 7 of the second column: toggle at GUI (590, 140..160), y counted from the top
		host.Do("click 600 " + (Screen.height - 150));
		host.Run(0.5f);
		Assert.True(mixer.mTracks[22].isPlaying);
	}

	[Fact]
	public void GamepadPausesMovesTheMenuSelectionPressesAndResumes()
	{
		Host host = Garden();
		uiConfig config = TestHost.Find<uiConfig>("/__UI");
		host.Do("button JoyY");
		host.Run(0.5f);
		Assert.True(config.IsPaused());
		// the first push selects the first slot (text), the next push down moves to the manual button, up comes back
		joystickSelect select = TestHost.Find<joystickSelect>("/__UI");
		foreach (string v in new[] { "-1", "0", "-1", "0" }) { host.Do("axis JoyVer0 " + v); host.Run(0.2f); }
		Assert.True(select.buttonR[4].enabled);
		foreach (string v in new[] { "1", "0" }) { host.Do("axis JoyVer0 " + v); host.Run(0.2f); }
		Assert.True(select.buttonR[2].enabled && !select.buttonR[4].enabled);
		host.Do("button JoyA");
		host.Run(0.2f);
		Assert.Equal(0, PlayerPrefs.GetInt("text", 1));
		host.Do("button JoyB");
		host.Run(0.5f);
		Assert.False(config.IsPaused());
		host.Do("button JoyX");
		host.Run(1.5f);
		Assert.True(TestHost.Find<cameraControl>("/Camera Base").coverR.enabled);
	}
}
