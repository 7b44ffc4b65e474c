// Stand-in for the engine's Object: name, identity, null-on-destroy equality, Instantiate (deep copy), Destroy, DontDestroyOnLoad, FindObjectsOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int ids;
		internal int id = ++ids;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name; }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return (a || b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Clones keep the source's name here, unlike Unity, which appends "(Clone)" to the copy's
		/// name.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			Transform t = original is GameObject g ? g.transform : original is Component c ? c.transform : null;
			return t is null ? Copy(original) : Clone(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return original is GameObject || original is Component ? Clone(original, position, rotation) : Copy(original);
		}

		static Object Copy(Object o)
		{
			Object c = (Object)o.MemberwiseClone();
			c.id = ++ids;
			c.destroyed = false;
			return c;
		}

		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			Func<object, object> f = x => x is Object k && map.TryGetValue(k, out Object v) ? v : x;
			foreach (var kv in map)
				if (kv.Key is Component s) ((Component)kv.Value).CopyFrom(s, f);
			root.transform.lp = position;
			root.transform.lr = rotation;
			if (StandIn.hold == 0) StandIn.AwakeTree(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g.active = s.active;
			map[s] = g;
			map[s.transform] = g.transform;
			if (!(parent is null)) { g.transform.par = parent; parent.children.Add(g.transform); }
			foreach (Component c in s.comps)
				if (!(c is Transform))
				{
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					map[c] = n;
				}
			foreach (Transform ch in s.transform.children) CopyTree(ch.go, g.transform, map);
			return g;
		}

		public static void Destroy(Object obj)
		{
			if (obj) StandIn.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			if (!(g is null)) g.transform.root.go.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			// Only components are scanned, so FindObjectsOfType<GameObject>() gives an empty array
			// here, unlike Unity, which returns the active game objects.
			foreach (Component c in StandIn.comps)
				if (c is T t && !c.destroyed && c.go.activeInHierarchy) list.Add(t);
			return list.ToArray();
		}
	}
}
