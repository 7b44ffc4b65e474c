using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host as the command line does, with a fresh prefs file and quiet output.
/// </summary>
public static class TestHost
{
	public static Host New(int platform = 2, bool editor = false, string prefsPath = null)
	{
		Host host = new Host(platform, editor, prefsPath ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt"));
		host.Out = new StringWriter();
		return host;
	}

	public static T Find<T>(string path) where T : Component
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, path + " not found");
		return go.GetComponent<T>();
	}
}
