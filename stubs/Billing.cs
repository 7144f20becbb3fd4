// Billing stand-in: the two store plug-ins that InAppController calls (IAPCross on Android, KTInApp
// elsewhere) are not rebuilt. Their answers come on a later frame. They answer unpaid: a purchase
// fails with a message, a restore finds nothing and the inventory holds no purchase. Only a test's own
// call (BillingStandIn.Paid = true) makes them paid.
using System;
using System.Collections.Generic;
using IAPC.Android.Util;
using UnityEngine;

/// <summary>
/// What both plug-ins share: whether purchases go through, and the products bought and not consumed.
/// </summary>
public static class BillingStandIn
{
	public static bool Paid;
	public static List<string> owned = new List<string>();

	public static void Reset()
	{
		Paid = false;
		owned.Clear();
	}

	internal static bool Buy(string productId)
	{
		if (Paid)
			owned.Add(productId);
		return Paid;
	}

	internal static string Refusal(bool success)
	{
		return success ? "" : "unpaid: no store here";
	}
}

namespace IAPC.Android.Util
{
	public class IAPCrossResult
	{
		public bool IsSuccess;
		public string Message;

		public IAPCrossResult(bool success)
		{
			IsSuccess = success;
			Message = BillingStandIn.Refusal(success);
		}
	}

	public class Purchase
	{
		public string ProductId, ItemType = "inapp", Token = Guid.NewGuid().ToString();
		public DateTime PurchaseTimeByLocalDateTime = DateTime.Now;
		public string OriginalJson { get { return "{\"productId\":\"" + ProductId + "\"}"; } }
	}

	public class SkuDetail
	{
		public string ProductId, ItemType = "inapp", Price = "";
	}
}

namespace IAPC.Android.Core
{
	public class IAPCross
	{
		public static IAPCross Instance = new IAPCross();

		public bool IsDebugEnable;
		private string[] productIds = new string[0];

		public event Action<IAPCrossResult> OnConnectCompleteEvent;
		public event Action<IAPCrossResult, List<Purchase>, List<SkuDetail>> OnInventoryLoadCompleteEvent;
		public event Action<IAPCrossResult, Purchase> OnPurchaseCompleteEvent;
		public event Action<IAPCrossResult, Purchase> OnConsumeCompleteEvent;

		public void Connect(string[] productIds, string key)
		{
			this.productIds = productIds;
			Host.Later(() => OnConnectCompleteEvent?.Invoke(new IAPCrossResult(true)));
		}

		public void LoadInventory()
		{
			List<Purchase> purchases = BillingStandIn.owned.ConvertAll(id => new Purchase { ProductId = id });
			List<SkuDetail> products = new List<string>(productIds).ConvertAll(id => new SkuDetail { ProductId = id });
			Host.Later(() => OnInventoryLoadCompleteEvent?.Invoke(new IAPCrossResult(true), purchases, products));
		}

		public void Purchase(string productId, string payload)
		{
			bool paid = BillingStandIn.Buy(productId);
			Host.Later(() => OnPurchaseCompleteEvent?.Invoke(new IAPCrossResult(paid), new Purchase { ProductId = productId }));
		}

		public void Consume(string productId)
		{
			bool owned = BillingStandIn.owned.Remove(productId);
			Host.Later(() => OnConsumeCompleteEvent?.Invoke(new IAPCrossResult(owned), new Purchase { ProductId = productId }));
		}

		public void Dispose() { }
	}
}

public class KTInApp
{
	private static KTInApp shared = new KTInApp();

	public event Action<string> KTPurchaseSuccessful, KTPurchaseFailed, KTRestorePurchaseSuccessful, KTRestorePurchaseFailed;

	public static KTInApp SharedController()
	{
		return shared;
	}

	public void InitializeInApps(string[] productIds, string[] productNames, bool first, bool second) { }

	public void Purchase(string productId, string payload)
	{
		bool paid = BillingStandIn.Buy(productId);
		Host.Later(() =>
		{
			if (paid)
				KTPurchaseSuccessful?.Invoke(productId);
			else
				KTPurchaseFailed?.Invoke(BillingStandIn.Refusal(false));
		});
	}

	public void RestorePurchases()
	{
		List<string> bought = new List<string>(BillingStandIn.owned);
		Host.Later(() =>
		{
			if (bought.Count == 0)
				KTRestorePurchaseFailed?.Invoke("nothing to restore");
			foreach (string productId in bought)
				KTRestorePurchaseSuccessful?.Invoke(productId);
		});
	}
}
