using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class Level0Tests
{
	static void Click(Host host, string path)
	{
		Vector3 p = TestHost.Find<uiTapping>("/__UI").uiCam.WorldToScreenPoint(GameObject.Find(path).transform.position);
		host.Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, p.y));
		host.Run(0.1f);
	}

	// Title clicked away, the dial shows the pause button; then the pause menu is open.
	static Host Paused(int platform = 2, string prefsPath = null)
	{
		Host host = TestHost.New(platform, false, prefsPath);
		host.Run(2.5f);
		host.Do("click 100 400");
		host.Run(3f);
		Click(host, "/__UI/Pause Button");
		Assert.True(TestHost.Find<uiConfig>("/__UI").IsPaused());
		return host;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.5f, expected + " != " + actual);
	}

	static string Printed(Action act)
	{
		TextWriter old = System.Console.Out;
		StringWriter w = new StringWriter();
		System.Console.SetOut(w);
		try { act(); } finally { System.Console.SetOut(old); }
		return w.ToString();
	}

	[Fact]
	public void LogoOpensAClickStartsAndTheGardenLoads()
	{
		Host host = TestHost.New();
		host.Run(0.7f);
		Assert.Equal(13, Application.loadedLevel);
		Assert.True(TestHost.Find<Animation>("/__UI/Title").IsPlaying("open"));
		host.Run(1.8f);
		Assert.False(GameObject.Find("/__UI/Title/Logo").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("/__UI/Title/Title Text").GetComponent<Renderer>().enabled);
		host.Do("click 100 400");
		host.Run(5f);
		Assert.Null(GameObject.Find("/__UI/Title"));
		Assert.NotNull(GameObject.Find("/__UI/Pause Button"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void PauseMenuTogglesTextWhichIsReadAgainAtTheNextStart()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Host host = Paused(2, prefs);
		Assert.NotNull(GameObject.Find("/__UI/UI Camera/Pause Menu"));
		Assert.NotNull(GameObject.Find("/__UI/UI Camera/Pause Menu/Show Text Toggle/Text On"));
		Click(host, "/__UI/UI Camera/Pause Menu/Show Text Toggle");
		Assert.Equal(0, PlayerPrefs.GetInt("text", 1));
		Assert.Null(GameObject.Find("/__UI/UI Camera/Pause Menu/Show Text Toggle/Text On"));
		Click(host, "/__UI/UI Camera/Pause Menu/Resume Button");
		Assert.False(TestHost.Find<uiConfig>("/__UI").IsPaused());
		Assert.Null(GameObject.Find("/__UI/UI Camera/Pause Menu"));

		host = TestHost.New(2, false, prefs);
		host.Run(0.1f);
		Assert.False(TestHost.Find<uiConfig>("/__UI").toggleO.activeSelf);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void LayoutPlacesButtonsAndBorderAndReLaysThemOnATabletTurn()
	{
		Host host = TestHost.New(3);
		host.Run(0.1f);
		Camera cam = TestHost.Find<uiTapping>("/__UI").uiCam;
		Transform pause = GameObject.Find("/__UI").GetComponent<uiLayout>().pauseButtonT;
		float m = 0.06f * 768;
		Near(new Vector3(1024 - m, 768 - m, 1), cam.WorldToScreenPoint(pause.position));
		Assert.Equal(5f, GameObject.Find("/__UI/Border/Top").transform.position.y, 3);
		host.Do("orient 1");
		host.Run(0.1f);
		Assert.Equal(1, TestHost.Find<orientation>("/__UI").GetOrientation());
		Assert.Equal(90f, cam.transform.localEulerAngles.z, 2);
		Near(new Vector3(1024 - m, m, 1), cam.WorldToScreenPoint(pause.position));
		Assert.Equal(512f / 76.8f, GameObject.Find("/__UI/Border/Top").transform.position.y, 3);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void ScreenshotRatingManualAndAnUnpaidPurchase()
	{
		Host host = TestHost.New();
		host.Run(0.1f);
		Application.LoadLevel(1);
		host.Run(2f);
		string[] before = Directory.GetFiles(".", "screenshot*.png");
		Assert.Contains("CaptureScreenshot screenshot" + (before.Length + 1) + ".png", Printed(() => Click(host, "/__UI/Screenshot Button")));
		Assert.True(File.Exists("screenshot" + (before.Length + 1) + ".png"));
		File.Delete("screenshot" + (before.Length + 1) + ".png");

		host = Paused(3);
		Assert.Contains("OpenURL http://store.example/rate", Printed(() => Click(host, "/__UI/UI Camera/Pause Menu/Rate Button")));
		Assert.Contains("OpenURL http", Printed(() => Click(host, "/__UI/UI Camera/Pause Menu/Manual Button")));

		host = Paused(1);
		Assert.Contains("Store: purchase refused", Printed(() => Click(host, "/__UI/UI Camera/Pause Menu/Buy Button")));
		Assert.Equal(0, PlayerPrefs.GetInt("purchased", 0));
		Assert.NotNull(GameObject.Find("/__UI/UI Camera/Pause Menu/Buy Button"));
		Assert.Empty(StandIn.Exceptions);
	}

	[Theory]
	[InlineData(DeviceOrientation.Portrait, 1)]
	[InlineData(DeviceOrientation.PortraitUpsideDown, 2)]
	[InlineData(DeviceOrientation.LandscapeLeft, 3)]
	[InlineData(DeviceOrientation.LandscapeRight, 4)]
	[InlineData(DeviceOrientation.FaceUp, -1)]
	public void OrientationMapsDeviceToLayoutIDs(DeviceOrientation device, int id)
	{
		Assert.Equal(id, new GameObject("o").AddComponent<orientation>().OrientationID(device));
	}

	[Fact]
	public void DesktopIgnoresDeviceTurns()
	{
		Host host = TestHost.New(2);
		host.Run(0.1f);
		host.Do("orient 1");
		host.Run(0.1f);
		Assert.Equal(4, TestHost.Find<orientation>("/__UI").GetOrientation());
	}
}
