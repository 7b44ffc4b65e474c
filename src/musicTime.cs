using System;
using UnityEngine;

/// <summary>
/// The flower's clock: turns the music position into the camera's place in the tunnel, one node
/// per nodeChunk of the base loop, and recycles every node the camera has passed.
/// </summary>
[Serializable]
public class musicTime : MonoBehaviour
{
	public float timeSpeed;
	public MixerInterface musicS;
	public travel travelS;
	public endOfTunnel endS;
	public openNode openS;
	public createTunnel tunnelS;
	public int nodesPerLoop = 48;
	public int chunksPerNode = 4;
	public float sampleRate = 44100f;
	private int lastNode = -1;
	private int lastChunk;

	public virtual void Awake()
	{
		// Waits for story, which builds the tunnel and starts the music first.
		enabled = false;
	}

	public virtual void Update()
	{
		float samplesPerNode = (float)musicS.BaseLength() / nodesPerLoop;
		timeSpeed = sampleRate / samplesPerNode;
		float position = musicS.MusicTime() / samplesPerNode;
		int nodeNow = (int)Mathf.Floor(position);
		float fraction = position - nodeNow;
		if (lastNode < 0)
			lastNode = nodeNow;
		// The loop wraps from its last node to node 0, which still counts as one node passed.
		int passed = Mathf.Min((nodeNow - lastNode + nodesPerLoop) % nodesPerLoop, tunnelS.GetNumberOfNodes());
		lastNode = nodeNow;
		for (int i = 0; i < passed; i++)
			tunnelS.MoveNode();
		int chunkNow = (int)(position * chunksPerNode);
		openS.MusicTime(chunkNow != lastChunk);
		lastChunk = chunkNow;
		travelS.Data(fraction);
		endS.MoveEnd(Time.time, fraction);
	}
}
