// Stand-in for the in-app store that JalrolixInApp buys from; it answers Paid (false unless a test sets it).
using UnityEngine;

public static class InAppStore
{
	public static bool Paid;

	public static bool Buy(string product)
	{
		Engine.Print("Store: buy " + product + (Paid ? " paid" : " unpaid"));
		return Paid;
	}
}
