// Stand-in for the game engine's immediate-mode GUI: nothing is drawn; labels are recorded and a click flips a toggle.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		public static List<string> labels = new List<string>();

		internal static void BeginFrame() { labels.Clear(); }

		public static void Label(Rect position, string text)
		{
			labels.Add(text);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			if (!Input.GetMouseButtonDown(0)) return value;
			Vector3 m = Input.mousePosition;
			float y = Screen.height - m.y;
			bool inside = m.x >= position.x && m.x < position.x + position.width && y >= position.y && y < position.y + position.height;
			return inside ? !value : value;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return value;
		}
	}
}
