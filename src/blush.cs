/*
 * An empty component; its constructor, Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class blush : MonoBehaviour
{
	public blush()
	{
	}
		
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
}
