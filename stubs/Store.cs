// Stand-in for the console store's purchase service: always answers "not purchased" unless a test sets it paid.
using System;

public static class StoreStandIn
{
	static bool paid;

	public static void SetPaidForTest(bool value) { paid = value; }

	public static void RequestReceipts(Action<bool> done)
	{
		Console.WriteLine(paid ? "Store: receipt purchased" : "Store: receipt not purchased");
		if (done != null) done(paid);
	}

	public static void RequestPurchase(string product, Action<bool> done)
	{
		Console.WriteLine(paid ? "Store: purchase accepted" : "Store: purchase refused");
		if (done != null) done(paid);
	}
}
