/*
 * Offers HighlightBuds and AllBloom as calls that do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class budDummy : MonoBehaviour
{
	public virtual void HighlightBuds()
	{
	}

	public virtual void AllBloom(float musicSpeed)
	{
	}
}
