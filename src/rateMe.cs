/*
 * Sends the player to the rating page by opening rateURL through the platform.
 */
using System;
using UnityEngine;

[Serializable]
public class rateMe : MonoBehaviour
{
	public string rateURL = "http://store.example/rate/flower-garden";

	public virtual void AskToRate(int orientationID)
	{
		Application.OpenURL(rateURL);
	}
}
