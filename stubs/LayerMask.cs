// Stand-in for the game engine's LayerMask: a bit mask of layers, implicitly an int.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}
}
