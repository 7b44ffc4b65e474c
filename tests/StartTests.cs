using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void HostRunsLevelZeroIntoTheGardenAndDumpsIt()
	{
		Host host = TestHost.New();
		host.Play(new[] { "0.5 dump /__UI/Text", "1 prefs" }, 2f);
		Assert.Equal(13, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("/__UI"));
		Assert.NotNull(GameObject.Find("/_System"));
		Assert.NotNull(GameObject.Find("/Camera Base"));
		string output = host.Out.ToString();
		Assert.Contains("Text", output);
		Assert.Contains("platform", output);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void AFingerTapStartsTheTitleOnATablet()
	{
		Host host = TestHost.New(0);
		host.Play(new[] { "3 touches 100 400", "3.1 touches" }, 4f);
		Assert.True(GameObject.Find("/__UI/Title/Title Text").renderer.material.color.a < 1f);
	}
}
