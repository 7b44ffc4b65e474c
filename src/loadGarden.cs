using System;
using UnityEngine;

/// <summary>
/// Ends the flower once: stores its result, fades the flower music and loads the garden.
/// </summary>
[Serializable]
public class loadGarden : MonoBehaviour
{
	public delight delightS;
	public collect collectS;
	public MixerInterface musicS;
	private bool done;

	public virtual void Go()
	{
		if (done)
			return;
		done = true;
		if (delightS)
		{
			PlayerPrefs.SetFloat("delight", delightS.GetDelight());
			PlayerPrefs.SetFloat("climaxTime", delightS.GetClimaxTime());
		}
		if (collectS)
			PlayerPrefs.SetInt("seeds", collectS.GetCollected());
		if (musicS)
			musicS.FadeOut(1f, 0.5f);
		Application.LoadLevel("garden");
	}
}
