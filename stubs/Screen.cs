// Stand-in for the engine's Screen and Resolution: size set by the host, cursor flag, resolution list and SetResolution.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static bool showCursor { get; set; } = true;
		public static Resolution[] resolutions { get; set; } = new Resolution[0];
		public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
