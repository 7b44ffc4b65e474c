// Stand-in for the engine's Component and Behaviour: owner object, shortcuts, lookups, messages, field copy for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { go.BroadcastMessage(methodName, value); }

		public Renderer renderer => go.renderer;
		public Collider collider => go.collider;
		public AudioSource audio => go.audio;
		public Animation animation => go.animation;

		internal virtual void Tick(float dt) { }

		// Copies the fields a clone gets: engine types all their own fields, scripts public and [SerializeField] ones.
		internal virtual void CopyFrom(Component source, Func<object, object> map)
		{
			if (this is Behaviour b) b.enabled = ((Behaviour)source).enabled;
			Assembly engine = typeof(Component).Assembly;
			for (Type t = GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (t.Assembly == engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						f.SetValue(this, CopyValue(f.GetValue(source), map));
		}

		internal static object CopyValue(object v, Func<object, object> map)
		{
			if (v is System.Array a && a.Rank == 1)
			{
				var n = (System.Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(map(a.GetValue(i)), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(map(x));
				return n;
			}
			return map(v);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this flag calls no OnEnable or OnDisable, which Unity calls on an active object
		/// when a script's enabled value changes.
		/// </summary>
		public bool enabled { get; set; } = true;
	}
}
