// Stand-in for the game engine's Camera: orthographic/perspective projection between screen, viewport and world (no rendering).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
		public float far { get => farClipPlane; set => farClipPlane = value; }
		public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		// camera-space half extents of the view at distance d along forward
		Vector2 Half(float d)
		{
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * d;
			return new Vector2(h * aspect, h);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 h = Half(v.z);
			return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * h.x, (v.y * 2 - 1) * h.y, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector2 h = Half(l.z);
			return new Vector3((l.x / h.x + 1) / 2, (l.y / h.y + 1) / 2, l.z);
		}

		/// <summary>
		/// Here the viewport square from 0 to 1 always spans the whole screen, while Unity maps it
		/// through the camera's rect, so a camera drawing on part of the screen gives other points
		/// there.
		/// </summary>
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));

		public Ray ScreenPointToRay(Vector3 s)
		{
			s.z = nearClipPlane;
			Vector3 o = ScreenToWorldPoint(s);
			if (orthographic) return new Ray(o, transform.forward);
			return new Ray(o, o - transform.position);
		}
	}
}
