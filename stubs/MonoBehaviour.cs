// Stand-in for the engine's MonoBehaviour and coroutines: StartCoroutine, yield null, WaitForSeconds, nested enumerators, Coroutine waits.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this };
			// On an inactive object Unity returns null; this stub returns a Coroutine already
			// marked done.
			if (routine == null || !go.activeInHierarchy)
			{
				if (routine != null) Console.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.done = true;
				return c;
			}
			c.stack.Add(routine);
			StandIn.routines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine r in StandIn.routines) if (ReferenceEquals(r.owner, this)) r.done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal List<IEnumerator> stack = new List<IEnumerator>();
		internal bool done;
		internal int resume;
		internal double until;
		internal Coroutine wait;

		internal bool Ready => StandIn.frame >= resume && StandIn.now + 1e-5 >= until && (wait == null || wait.done);

		// Runs the routine until its next yield and records what it waits for.
		internal void Step()
		{
			while (!done)
			{
				IEnumerator e = stack[stack.Count - 1];
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex)
				{
					string n = e.GetType().Name;
					StandIn.Report(owner.GetType().Name, n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n, ex);
					done = true;
					return;
				}
				if (done) return;
				if (!more)
				{
					stack.RemoveAt(stack.Count - 1);
					done = stack.Count == 0;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator inner) { stack.Add(inner); continue; }
				wait = y as Coroutine;
				if (wait != null && wait.done) continue;
				resume = StandIn.frame + 1;
				until = y is WaitForSeconds w ? StandIn.now + w.seconds : 0;
				return;
			}
		}
	}
}
