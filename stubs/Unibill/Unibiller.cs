// Stand-in for Unibill (in-app purchases). Billing is present but nobody pays: Initialise reports SUCCESS,
// initiatePurchase answers onPurchaseCancelled on the next frame, restoreTransactions answers
// onTransactionsRestored(true), and Errors stays empty.
// Only tests call Unibiller.test_complete_next_purchase(): the next initiatePurchase then succeeds
// (onPurchaseComplete) and counts in GetPurchaseCount until clearTransactions. The store keeps what was paid for:
// restoreTransactions counts the paid skins (the inventory's non-consumables, constants.IAP_SKINS) again.
// Tests call test_reset() to forget every purchase.
// A handler added twice (the IAP manager is created again by each start of the game in one process) is kept once.
using System;
using System.Collections.Generic;

public static class Unibiller
{
	static Action<UnibillState> ms_biller_ready;
	static Action<PurchasableItem> ms_purchase_complete, ms_purchase_cancelled, ms_purchase_failed;
	static Action<bool> ms_transactions_restored;
	static readonly Dictionary<string, int> ms_purchase_counts = new Dictionary<string, int>();
	static bool ms_complete_next_purchase;
	static readonly HashSet<string> ms_paid = new HashSet<string>();

	public static event Action<UnibillState> onBillerReady { add { ms_biller_ready -= value; ms_biller_ready += value; } remove { ms_biller_ready -= value; } }
	public static event Action<PurchasableItem> onPurchaseComplete { add { ms_purchase_complete -= value; ms_purchase_complete += value; } remove { ms_purchase_complete -= value; } }
	public static event Action<PurchasableItem> onPurchaseCancelled { add { ms_purchase_cancelled -= value; ms_purchase_cancelled += value; } remove { ms_purchase_cancelled -= value; } }
	public static event Action<PurchasableItem> onPurchaseFailed { add { ms_purchase_failed -= value; ms_purchase_failed += value; } remove { ms_purchase_failed -= value; } }
	public static event Action<bool> onTransactionsRestored { add { ms_transactions_restored -= value; ms_transactions_restored += value; } remove { ms_transactions_restored -= value; } }

	public static UnibillError[] Errors { get; } = new UnibillError[0];

	public static void Initialise()
	{
		ms_biller_ready?.Invoke(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return new PurchasableItem(id);
	}

	public static void initiatePurchase(string id)
	{
		PurchasableItem item = new PurchasableItem(id);
		bool paid = ms_complete_next_purchase;
		ms_complete_next_purchase = false;
		NextFrame.Call(() =>
		{
			if (paid)
			{
				ms_paid.Add(id);
				ms_purchase_counts[id] = GetPurchaseCount(id) + 1;
				ms_purchase_complete?.Invoke(item);
			}
			else
			{
				ms_purchase_cancelled?.Invoke(item);
			}
		});
	}

	public static void restoreTransactions()
	{
		NextFrame.Call(() =>
		{
			foreach (string id in ms_paid)
			{
				if (Array.IndexOf(constants.IAP_SKINS, id) > 0)
				{
					ms_purchase_counts[id] = Math.Max(GetPurchaseCount(id), 1);
				}
			}
			ms_transactions_restored?.Invoke(true);
		});
	}

	public static void clearTransactions()
	{
		ms_purchase_counts.Clear();
	}

	public static int GetPurchaseCount(string id)
	{
		return id != null && ms_purchase_counts.TryGetValue(id, out int count) ? count : 0;
	}

	// Tests only: the next initiatePurchase is paid for.
	public static void test_complete_next_purchase()
	{
		ms_complete_next_purchase = true;
	}

	// Tests only: no purchase was ever made.
	public static void test_reset()
	{
		ms_complete_next_purchase = false;
		ms_paid.Clear();
		ms_purchase_counts.Clear();
	}
}

// A store item: every id is on sale at one fixed price.
public class PurchasableItem
{
	public PurchasableItem(string id)
	{
		name = id;
		description = id;
		localizedDescription = id;
	}

	public string name { get; }
	public string description { get; }
	public string localizedDescription { get; }
	public string localizedPriceString => "$0.99";
	public decimal localizedPrice => 0.99m;
}

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR,
	SUBSYSTEM_DISABLED,
}

// (int) of an error indexes locale.IAP_ERRORS_ENGLISH: [0] "Error contacting store", [18] "You already own this!".
// ITEM_ALREADY_OWNED_ERROR is the Amazon name of ALREADY_OWNED.
public enum UnibillError
{
	AMAZON_NOT_YET_FULFILLED = 0,
	ALREADY_OWNED = 18,
	ITEM_ALREADY_OWNED_ERROR = ALREADY_OWNED,
}
