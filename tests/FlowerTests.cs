using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class FlowerTests
{
	// Flower 3 has six petals and buds in a spiral, one bud per recycled node.
	static Host Enter(int flower, float seconds)
	{
		Host host = TestHost.New();
		host.Run(0.5f);
		Application.LoadLevel(flower);
		host.Run(seconds);
		Assert.Equal(flower, Application.loadedLevel);
		return host;
	}

	static List<Transform> Nodes()
	{
		List<Transform> nodes = new List<Transform>();
		foreach (Transform t in GameObject.Find("/Tunnel").transform)
			if (t.name.StartsWith("Node "))
				nodes.Add(t);
		return nodes;
	}

	// An active bud that the main camera's ray through its centre hits first.
	static budTouch VisibleBud(Transform nodeT = null)
	{
		foreach (budTouch bud in Object.FindObjectsOfType<budTouch>())
		{
			if (!bud.collider.enabled || (nodeT != null && bud.transform.parent.parent != nodeT))
				continue;
			Vector3 p = Camera.main.WorldToScreenPoint(bud.transform.position);
			RaycastHit hit;
			if (p.z > 0 && p.x > 0 && p.x < Screen.width && p.y > 0 && p.y < Screen.height &&
				Physics.Raycast(Camera.main.ScreenPointToRay(p), out hit, 500f, 1 << 8) && hit.collider == bud.collider)
				return bud;
		}
		return null;
	}

	static void Click(Host host, Vector3 p)
	{
		host.Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, p.y));
		host.Run(0.1f);
	}

	[Fact]
	public void TheTunnelIsBuiltAndTheCameraTravelsItInTimeWithTheMusic()
	{
		Host host = Enter(3, 1f);
		List<Transform> nodes = Nodes();
		Material[] petalMats = TestHost.Find<petals>("/Tunnel").myMaterials;
		Assert.Equal(10, nodes.Count);
		Assert.Equal(6, petalMats.Length);
		Assert.Null(GameObject.Find("/Tunnel/Node"));
		foreach (Transform nodeT in nodes)
		{
			Assert.Same(petalMats[5], nodeT.Find("flower3/Petal 5").renderer.sharedMaterial);
			Assert.Equal(12, nodeT.Find("Buds").childCount);
		}
		MixerInterface music = TestHost.Find<MixerInterface>("/Music");
		Assert.True(music.mixer.mTracks[5].isPlaying);
		Transform firstT = TestHost.Find<createTunnel>("/Tunnel").GetAvatarData()[0];
		Vector3 start = GameObject.Find("/Camera Man").transform.position;
		host.Run(8f);
		// The camera sits between its node and that node's anchor at the music's fraction.
		Transform[] avatar = TestHost.Find<createTunnel>("/Tunnel").GetAvatarData();
		float position = music.MusicTime() / (music.BaseLength() / 48f);
		Vector3 expected = Vector3.Lerp(avatar[0].position, avatar[1].position, position - Mathf.Floor(position));
		Assert.True(Vector3.Distance(expected, GameObject.Find("/Camera Man").transform.position) < 0.01f);
		Assert.True(Vector3.Distance(start, expected) > 30f);
		Assert.Equal(0.5f, TestHost.Find<musicTime>("/Time").timeSpeed, 3);
		// The node left first went to the far end, ahead of the camera, with its spiral bud.
		Transform camT = Camera.main.transform;
		Assert.NotSame(firstT, avatar[0]);
		Assert.True(Vector3.Dot(firstT.position - camT.position, camT.forward) > 40f);
		int shown = 0;
		foreach (Transform bud in firstT.Find("Buds"))
			if (bud.gameObject.activeSelf)
				shown++;
		Assert.Equal(1, shown);
		Assert.Equal("light touches wake it", TestHost.Find<uiSpeak>("/__UI/Text").textR.GetComponent<TextMesh>().text);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void TouchingBloomsBudsLightsPetalsShowsFingersAndTeasingBudsGiveSeeds()
	{
		Host host = Enter(3, 6f);
		touchBuds touchS = TestHost.Find<touchBuds>("/Touching");
		Assert.Equal(0, touchS.PetalAt(new Vector2(900, 400)));
		Assert.Equal(1, touchS.PetalAt(new Vector2(530, 700)));
		Assert.Equal(3, touchS.PetalAt(new Vector2(100, 380)));
		budTouch bud = VisibleBud();
		Assert.NotNull(bud);
		Vector3 p = Camera.main.WorldToScreenPoint(bud.transform.position);
		int petalID = touchS.PetalAt(p);
		Click(host, p);
		Assert.False(bud.collider.enabled);
		Assert.Contains(bud.openR, r => r.enabled);
		Assert.NotEqual(Color.white, TestHost.Find<petals>("/Tunnel").myMaterials[petalID].color);
		// A held finger is shown.
		uiReach reachS = TestHost.Find<uiReach>("/__UI");
		host.Do("press 512 600");
		host.Run(0.2f);
		Assert.Equal(1f, reachS.alphaTargets[0]);
		Assert.True(reachS.fingers[0].gameObject.activeSelf);
		host.Do("release");
		host.Run(0.2f);
		Assert.Equal(0f, reachS.alphaTargets[0]);
		// A node far ahead teases all its buds; touching one gives a seed.
		Transform nodeT = TestHost.Find<createTunnel>("/Tunnel").GetAvatarData()[3];
		nodeT.GetComponent<node>().Buds(-1f, 0);
		host.Run(0.1f);
		budTouch teaser = VisibleBud(nodeT);
		Assert.NotNull(teaser);
		Click(host, Camera.main.WorldToScreenPoint(teaser.transform.position));
		Assert.Equal(1, TestHost.Find<collect>("/Touching").GetCollected());
		// A stick to the right is a finger on petal 0.
		host.Do("axis JoyHor0 1");
		host.Run(0.2f);
		Assert.Equal(1f, reachS.alphaTargets[0]);
		Assert.True(reachS.fingers[0].position.x > 0f);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void StraightnessIsPathOverDistanceOfTheLastSecond()
	{
		TestHost.New();
		arousalVector v = new GameObject("v").AddComponent<arousalVector>();
		Assert.Equal(0f, v.GetStraightness());
		v.AddPoint(new Vector2(0, 0));
		Assert.Equal(1f, v.GetStraightness());
		v.AddPoint(new Vector2(30, 40));
		v.AddPoint(new Vector2(60, 80));
		Assert.Equal(1f, v.GetStraightness(), 3);
		v.AddPoint(new Vector2(0, 0));
		Assert.Equal(0f, v.GetStraightness(), 3);
		v.Touching(false);
		Assert.Equal(0f, v.GetStraightness());
	}
}
