using System;
using UnityEngine;
using UnityScript.Lang;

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
