using System;
using UnityEngine;

[Serializable]
public class ouyaPurchase : MonoBehaviour
{
	public string productID = "full_game";

	private uiSystem systemS;

	public virtual void Buy()
	{
		if (!systemS)
		{
			systemS = GetComponent<uiSystem>();
		}
		StoreStandIn.RequestPurchase(productID, Answer);
	}

	public virtual void GetReceipt(uiSystem thisSystemS)
	{
		systemS = thisSystemS;
		StoreStandIn.RequestReceipts(Answer);
	}

	/// <summary>
	/// Only the store's answer counts; it is cached in "purchased" and passed on.
	/// </summary>
	public virtual void Answer(bool purchased)
	{
		PlayerPrefs.SetInt("purchased", purchased ? 1 : 0);
		if (systemS)
		{
			systemS.Purchased(purchased);
		}
	}
}
