// Stand-in for the game engine's legacy Animation: named states whose time advances while playing (no poses are applied).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;

		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip newClip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) states.Add(s = new AnimationState { name = newName });
			s.clip = newClip;
			if (clip == null) clip = newClip;
		}

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play()
		{
			AnimationState s = clip == null ? null : states.Find(x => x.clip == clip);
			return s != null && Play(s.name);
		}

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states)
				if (o != s && o.enabled) { o.enabled = false; o.time = 0f; }
			s.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
		}

		internal override void Tick(float dt)
		{
			if (!enabled) return;
			// A playing state's time keeps growing past its clip length and the state stays
			// enabled, while Unity stops a clip that does not loop (wrap mode Once) at its end.
			foreach (AnimationState s in states)
				if (s.enabled) s.time += dt * s.speed;
		}

		internal override void CopyFrom(Component source, Func<object, object> map)
		{
			base.CopyFrom(source, map);
			Animation a = (Animation)source;
			clip = a.clip;
			states = new List<AnimationState>();
			foreach (AnimationState s in a.states)
				states.Add(new AnimationState { name = s.name, clip = s.clip, speed = s.speed, time = s.time, enabled = s.enabled });
		}
	}
}
