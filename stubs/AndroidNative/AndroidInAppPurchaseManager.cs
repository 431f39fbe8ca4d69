// Stand-in for the Android Native plugin's Google Play billing, answering unpaid: the store loads
// and product details arrive (unless a test takes it Offline), the inventory holds no purchase
// unless a test puts one there, and a purchase fails unless a test itself sets AnswersPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	/// <summary>Set only by a test's own call; nothing in the game or the example sets it.</summary>
	public bool AnswersPaid;

	/// <summary>Set by a test for a connection that fails.</summary>
	public bool Offline;

	readonly List<string> products = new List<string>();

	public AndroidInventory Inventory { get; } = new AndroidInventory();

	public void AddProduct(string SKU)
	{
		products.Add(SKU);
	}

	public void LoadStore(string base64EncodedPublicKey)
	{
		ActionBillingSetupFinished?.Invoke(new BillingResult(!Offline, null));
	}

	public void RetrieveProducDetails()
	{
		ActionRetrieveProducsFinished?.Invoke(new BillingResult(!Offline, null));
	}

	public void Purchase(string SKU)
	{
		bool paid = AnswersPaid && products.Contains(SKU);
		if (paid)
		{
			Inventory.Add(SKU);
		}
		ActionProductPurchased?.Invoke(new BillingResult(paid, new GooglePurchaseTemplate(SKU)));
	}

	public void Consume(string SKU)
	{
		ActionProductConsumed?.Invoke(new BillingResult(Inventory.Remove(SKU), new GooglePurchaseTemplate(SKU)));
	}
}

public class AndroidInventory
{
	readonly List<string> purchases = new List<string>();

	public bool IsProductPurchased(string SKU)
	{
		return purchases.Contains(SKU);
	}

	public void Add(string SKU)
	{
		purchases.Add(SKU);
	}

	internal bool Remove(string SKU)
	{
		return purchases.Remove(SKU);
	}
}

public class GooglePurchaseTemplate
{
	public string SKU { get; private set; }

	public GooglePurchaseTemplate(string SKU)
	{
		this.SKU = SKU;
	}
}

public class BillingResult
{
	public bool isSuccess { get; private set; }
	public GooglePurchaseTemplate purchase { get; private set; }

	public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase)
	{
		this.isSuccess = isSuccess;
		this.purchase = purchase;
	}
}
