/*
 * Formats int or float arrays as comma-separated text, so {1, 2, 3} becomes "1,2,3".
 */
using System;
using UnityEngine;

[Serializable]
public class b : MonoBehaviour
{
	public virtual string ArrayToString(int[] intArray)
	{
		return new UnityScript.Lang.Array(intArray).Join(",");
	}
	public virtual string ArrayToString(float[] floatArray)
	{
		return new UnityScript.Lang.Array(floatArray).Join(",");
	}
}
