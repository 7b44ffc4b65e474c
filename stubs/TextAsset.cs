// Stand-in for the game engine's TextAsset: a text file's content.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset() : this("") { }

		public TextAsset(string text) { content = text ?? ""; }

		public string text { get { return content; } }

		public override string ToString() { return content; }
	}
}
