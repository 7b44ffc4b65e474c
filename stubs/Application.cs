// Stand-in for the engine's Application: level loading at the end of the frame, platform, URL, quit and screenshots.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, WebGLPlayer = 17
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static bool isEditor { get; set; }
		/// <summary>
		/// These are plain settable values that default to a Windows player outside the editor,
		/// while in Unity they are read-only and report where the game actually runs.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

		public static void LoadLevel(int index) { StandIn.pendingLevel = index; }

		public static void LoadLevel(string name)
		{
			int i = StandIn.LevelIndex(name);
			if (i < 0) Console.WriteLine("Level '" + name + "' is not registered");
			else LoadLevel(i);
		}

		/// <summary>
		/// This stub only prints the URL, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			StandIn.Quit = true;
		}

		// Writes a black PNG of the screen size.
		public static void CaptureScreenshot(string filename)
		{
			int w = Math.Max(1, Screen.width), h = Math.Max(1, Screen.height);
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(new byte[(w * 3 + 1) * h]);
			var head = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(head, w);
			BinaryPrimitives.WriteInt32BigEndian(head.AsSpan(4), h);
			head[8] = 8; head[9] = 2;
			using (var f = File.Create(filename))
			{
				f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk(f, "IHDR", head);
				Chunk(f, "IDAT", z.ToArray());
				Chunk(f, "IEND", new byte[0]);
			}
			Console.WriteLine("CaptureScreenshot " + filename);
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[data.Length + 12];
			BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			data.CopyTo(b, 8);
			uint c = 0xFFFFFFFF;
			for (int i = 4; i < b.Length - 4; i++)
			{
				c ^= b[i];
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			BinaryPrimitives.WriteUInt32BigEndian(b.AsSpan(b.Length - 4), ~c);
			s.Write(b);
		}
	}
}
