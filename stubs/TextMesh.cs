// Stand-in for the game engine's TextMesh: holds the text and character size (no drawing).
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1f;
	}
}
