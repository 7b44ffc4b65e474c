using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string input = null, prefs = "playerprefs.txt";
		float seconds = -1;
		int platform = 2;
		bool editor = false;
		try
		{
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					// A missing value makes args[++i] throw IndexOutOfRangeException, and a bad
					// number throws FormatException; both reach the usage message and exit code 2.
					case "--seconds": seconds = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
					case "--platform": platform = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
					case "--editor": editor = true; break;
					case "--prefs": prefs = args[++i]; break;
					default:
						// A second positional argument or an unknown option is rejected the same
						// way.
						if (args[i].StartsWith("--") || input != null) throw new FormatException(args[i]);
						input = args[i];
						break;
				}
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.Error.WriteLine("usage: Example [input-file] [--seconds N] [--platform 0-4] [--editor] [--prefs FILE]");
			return 2;
		}
		string[] lines = null;
		if (input != null) lines = File.ReadAllLines(input);
		else if (Console.IsInputRedirected)
		{
			string text = Console.In.ReadToEnd();
			// Blank stdin counts as no script. Splitting on '\n' leaves any '\r', which Play's
			// Trim removes.
			if (text.Trim().Length > 0) lines = text.Split('\n');
		}
		Host host = new Host(platform, editor, prefs);
		// With a script and no --seconds, time is unlimited and Play saves the prefs itself.
		// Without a script, the run lasts 10 s by default.
		if (lines != null) host.Play(lines, seconds >= 0 ? seconds : float.MaxValue);
		else
		{
			host.Run(seconds >= 0 ? seconds : 10);
			PlayerPrefs.Save();
		}
		Console.WriteLine("[t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] end, " + StandIn.Exceptions.Count + " exceptions");
		return 0;
	}
}

/// <summary>
/// The engine's part: starts the levels, runs frames of 0.02 s of game time and applies the input script.
/// </summary>
public class Host
{
	public const float FrameTime = 0.02f;
	public TextWriter Out = Console.Out;
	float mouseX, mouseY;
	bool mouseHeld, releaseNext;

	public Host(int platform = 2, bool editor = false, string prefsPath = "playerprefs.txt", int width = 1024, int height = 768, int seed = 1)
	{
		StandIn.Reset(prefsPath);
		Screen.width = width;
		Screen.height = height;
		UnityEngine.Random.InitState(seed);
		Application.isEditor = editor;
		// Values 0 and 1 both map to Android. Out-of-range values are clamped, so 7 gives
		// WebGLPlayer, but the unclamped number is still stored in the platform pref.
		RuntimePlatform[] platforms = { RuntimePlatform.Android, RuntimePlatform.Android, RuntimePlatform.WindowsPlayer, RuntimePlatform.IPhonePlayer, RuntimePlatform.WebGLPlayer };
		Application.platform = platforms[Mathf.Clamp(platform, 0, 4)];
		PlayerPrefs.SetInt("platform", platform);
		Scenes.Register();
		Scenes.Editor = editor;
		// Level 0 is built first, so __UI exists before the garden looks it up.
		StandIn.Load(0);
		Application.LoadLevel("garden");
	}

	/// <summary>One frame; a click's release follows one frame after its press.</summary>
	public void Step()
	{
		StandIn.Frame(FrameTime);
		// The release comes after the frame, so the press is seen for exactly one frame.
		if (releaseNext)
		{
			releaseNext = false;
			mouseHeld = false;
			Input.SetMouse(mouseX, mouseY, false);
		}
	}

	public void Run(float seconds)
	{
		// The 0.001 margin absorbs drift in the summed 0.02 steps. For 1 s from 0, end is 0.999,
		// so 50 frames run whether the sum lands just under or just over 1.
		float end = Time.time + seconds - 0.001f;
		while (Time.time < end && !StandIn.Quit) Step();
	}

	public void Play(IEnumerable<string> lines, float maxSeconds)
	{
		List<KeyValuePair<float, string>> script = new List<KeyValuePair<float, string>>();
		foreach (string raw in lines)
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 2 || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float t))
			{
				Out.WriteLine("bad script line: " + line);
				continue;
			}
			script.Add(new KeyValuePair<float, string>(t, parts[1]));
		}
		// Script lines may come in any order; they run in time order.
		script.Sort((a, b) => a.Key.CompareTo(b.Key));
		int next = 0;
		while (!StandIn.Quit && Time.time < maxSeconds - 0.001f)
		{
			while (next < script.Count && script[next].Key <= Time.time + 0.001f) Do(script[next++].Value);
			if (StandIn.Quit) break;
			Step();
			// With no time limit, the run ends once every command has run and any pending click
			// release has been applied. A lone "0 click" ends after one frame.
			if (next >= script.Count && !releaseNext && maxSeconds == float.MaxValue) break;
		}
		PlayerPrefs.Save();
	}

	public void Do(string line)
	{
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		Out.WriteLine("[t=" + F(Time.time) + "] > " + line.Trim());
		try
		{
			switch (a[0])
			{
				case "click": Mouse(a, true); releaseNext = true; break;
				case "press": Mouse(a, true); break;
				case "move": Mouse(a, mouseHeld); break;
				case "release": Input.SetMouse(mouseX, mouseY, mouseHeld = false); break;
				case "touches":
					// Coordinates come in pairs. An odd trailing number is dropped by the integer
					// division, and "touches" on its own gives an empty array.
					Vector2[] fingers = new Vector2[(a.Length - 1) / 2];
					for (int i = 0; i < fingers.Length; i++) fingers[i] = new Vector2(N(a[1 + 2 * i]), N(a[2 + 2 * i]));
					Input.SetTouches(fingers);
					break;
				case "key": Input.PressKey(a[1]); break;
				case "button": Input.PressButton(a[1]); break;
				case "axis": Input.SetAxis(a[1], N(a[2])); break;
				case "orient": Input.deviceOrientation = (DeviceOrientation)int.Parse(a[1], CultureInfo.InvariantCulture); break;
				// Takes the rest of the trimmed line after "dump ", so paths containing spaces,
				// such as /__UI/UI Camera, survive.
				case "dump": Dump(a.Length > 1 ? line.Trim().Substring(5).Trim() : null); break;
				case "prefs": foreach (string p in PlayerPrefs.Dump()) Out.WriteLine(p); break;
				case "quit": Application.Quit(); break;
				default: Out.WriteLine("unknown command: " + a[0]); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Out.WriteLine("bad command: " + line.Trim());
		}
	}

	void Mouse(string[] a, bool held)
	{
		mouseX = N(a[1]);
		mouseY = N(a[2]);
		mouseHeld = held;
		Input.SetMouse(mouseX, mouseY, held);
	}

	/// <summary>The stand-in's screen: active objects with what they show.</summary>
	public void Dump(string path)
	{
		if (path == null)
		{
			foreach (GameObject root in StandIn.Roots()) Dump(root, 0);
		}
		else
		{
			GameObject go = GameObject.Find(path);
			if (go == null) Out.WriteLine("dump: " + path + " not found");
			else Dump(go, 0);
		}
		if (GUI.labels.Count > 0) Out.WriteLine("GUI: " + string.Join(" | ", GUI.labels));
	}

	void Dump(GameObject go, int depth)
	{
		// An inactive object is skipped together with its whole subtree.
		if (!go.activeSelf) return;
		StringBuilder s = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
		Vector3 p = go.transform.position;
		s.Append(" (").Append(F(p.x)).Append(", ").Append(F(p.y)).Append(", ").Append(F(p.z)).Append(')');
		Renderer r = go.GetComponent<Renderer>();
		if (r != null && r.enabled && r.sharedMaterial != null)
		{
			Color c = r.sharedMaterial.color;
			Vector2 o = r.sharedMaterial.mainTextureOffset;
			s.Append(" colour=").Append(F(c.r)).Append(',').Append(F(c.g)).Append(',').Append(F(c.b)).Append(',').Append(F(c.a));
			// Texture offsets are printed only when non-zero, which keeps untextured objects
			// short.
			if (o.x != 0 || o.y != 0) s.Append(" offset=").Append(F(o.x)).Append(',').Append(F(o.y));
		}
		TextMesh t = go.GetComponent<TextMesh>();
		if (t != null && !string.IsNullOrEmpty(t.text)) s.Append(" text=\"").Append(t.text.Replace("\n", "\\n")).Append('"');
		AudioSource a = go.GetComponent<AudioSource>();
		if (a != null && a.isPlaying) s.Append(" playing volume=").Append(F(a.volume)).Append(" timeSamples=").Append(a.timeSamples);
		Out.WriteLine(s.ToString());
		foreach (Transform child in go.transform) Dump(child.gameObject, depth + 1);
	}

	/// <summary>
	/// Rounds to two places and adds 0f so that -0 prints as 0. The "0.##" format drops trailing
	/// zeros, so 2.50 prints as 2.5.
	/// </summary>
	static string F(float v) { return ((float)Math.Round(v, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture); }

	static float N(string v) { return float.Parse(v, CultureInfo.InvariantCulture); }
}
