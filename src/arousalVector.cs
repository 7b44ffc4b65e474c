using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// How straight the current stroke is: distance from the oldest to the newest touch point of the
/// last second over the path walked between them, 1 for a still finger, 0 when not touching.
/// </summary>
[Serializable]
public class arousalVector : MonoBehaviour
{
	public float memoryTime = 1f;
	private List<Vector2> points = new List<Vector2>();
	private List<float> times = new List<float>();

	public virtual float GetStraightness()
	{
		Forget();
		if (points.Count == 0)
			return 0f;
		float path = 0f;
		for (int i = 1; i < points.Count; i++)
			path += Vector2.Distance(points[i - 1], points[i]);
		if (path < 1f)
			return 1f;
		return Vector2.Distance(points[0], points[points.Count - 1]) / path;
	}

	public virtual void AddPoint(Vector2 screenPos)
	{
		points.Add(screenPos);
		times.Add(Time.time);
		Forget();
	}

	public virtual void Touching(bool on)
	{
		if (!on)
		{
			points.Clear();
			times.Clear();
		}
	}

	public virtual void Forget()
	{
		// The newest point stays while touching, so a finger held still keeps counting.
		while (times.Count > 1 && Time.time - times[0] > memoryTime)
		{
			points.RemoveAt(0);
			times.RemoveAt(0);
		}
	}
}
