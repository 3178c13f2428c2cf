// Stands in for the Unibill store, which is not rebuilt: it answers every purchase unpaid, so
// onPurchaseFailed fires with the item. No setting, date or call makes it answer paid.
using System;
using UnityEngine;

public class PurchasableItem
{
	public PurchasableItem(string id)
	{
		Id = id;
	}

	public string Id { get; private set; }
}

public static class Unibiller
{
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;

	public static void initiatePurchase(string id)
	{
		Debug.Log("[store] " + id + ": unpaid");
		if (onPurchaseFailed != null) {
			onPurchaseFailed(new PurchasableItem(id));
		}
	}
}

public static class UnibillUtil
{
	public static bool Initialized { get { return true; } }
}
