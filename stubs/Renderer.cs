// Stand-in for the game engine's Renderer: no drawing, only the enabled flag and the material (instanced on first .material read).
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		bool instanced;

		public Material sharedMaterial
		{
			get { return mat; }
			set { mat = value; instanced = false; }
		}

		public Material material
		{
			get
			{
				if (!instanced && mat != null)
				{
					mat = new Material(mat);
					mat.name = mat.name + " (Instance)";
					instanced = true;
				}
				return mat;
			}
			set { mat = value; instanced = true; }
		}

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			Renderer r = (Renderer)source;
			enabled = r.enabled;
			mat = r.mat;
			instanced = false;
		}
	}
}
