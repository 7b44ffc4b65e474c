// Stand-in for the engine's GameObject: components, active state, tag and layer, messages, Find by path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, keep;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			StandIn.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			StandIn.comps.Add(c);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.par is null || transform.par.go.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			StandIn.ActiveChanged(this, was);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (StandIn.hold == 0 && c is MonoBehaviour m && activeInHierarchy) StandIn.Awake(m);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		internal void Tree(List<GameObject> list, bool inactive)
		{
			if (!inactive && !activeInHierarchy) return;
			list.Add(this);
			foreach (Transform t in transform.children) t.go.Tree(list, inactive);
		}

		public Component GetComponentInChildren(Type type)
		{
			var list = new List<GameObject>();
			Tree(list, false);
			foreach (GameObject g in list) { Component c = g.GetComponent(type); if (!(c is null)) return c; }
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<GameObject>();
			Tree(list, includeInactive);
			var found = new List<T>();
			foreach (GameObject g in list)
				foreach (Component c in g.comps) if (c is T t) found.Add(t);
			return found.ToArray();
		}

		/// <summary>
		/// A method that no behaviour here defines is skipped without any message in this stub,
		/// unlike Unity, whose default SendMessage options log an error when nothing receives the
		/// call.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour m) StandIn.Send(m, methodName, value);
		}

		public void BroadcastMessage(string methodName, object value = null)
		{
			SendMessage(methodName, value);
			foreach (Transform t in transform.children.ToArray())
				if (t.go.active) t.go.BroadcastMessage(methodName, value);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] s = (rooted ? name.Substring(1) : name).Split('/');
			foreach (GameObject g in StandIn.objects)
				if (g.name == s[0] && (!rooted || g.transform.par is null))
				{
					GameObject r = Walk(g.transform, s, 1);
					if (!(r is null)) return r;
				}
			return null;
		}

		static GameObject Walk(Transform t, string[] s, int i)
		{
			if (i == s.Length) return t.go.activeInHierarchy ? t.go : null;
			foreach (Transform c in t.children)
				if (c.name == s[i]) { GameObject r = Walk(c, s, i + 1); if (!(r is null)) return r; }
			return null;
		}
	}
}
