using System;
using UnityEngine;

/// <summary>
/// Enters the chosen flower: marks it as the one being played, clears the last flower's result
/// (showScore reads it back in the garden) and loads the flower's level, whose number is its ID.
/// </summary>
[Serializable]
public class flowerLoader : MonoBehaviour
{
	private int flowerID;

	public virtual void SetFlowerID(int thisID)
	{
		flowerID = thisID;
	}

	public virtual void EnterFlower()
	{
		PlayerPrefs.SetInt("current", flowerID);
		PlayerPrefs.DeleteKey("delight");
		PlayerPrefs.DeleteKey("seeds");
		PlayerPrefs.DeleteKey("climaxTime");
		PlayerPrefs.Save();
		Application.LoadLevel(flowerID);
	}
}
