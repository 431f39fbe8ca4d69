using UnityEngine;

/// <summary>
/// Static purchase flow for four products. Each purchase loads the store once, retrieves product
/// details, then either consumes and buys again or buys directly.
/// </summary>
public class BoloIAP : MonoBehaviour {

	// static
	private const string PRODUCT_NO_ADS = "com.raltetro.bolobird.noads";
	private const string PRODUCT_GET_COIN_500 = "com.raltetro.bolobird.get500coins";
	private const string PRODUCT_GET_COIN_1000 = "com.raltetro.bolobird.get1000coins";
	private const string PRODUCT_GET_COIN_5000 = "com.raltetro.bolobird.get5000coins";
	
	private const string BASE_64_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	/// <summary>
	/// IsStoreLoaded is set only after a successful setup. IsStoreLoading blocks a second LoadStore
	/// while one is pending.
	/// </summary>
	private static bool IsStoreLoaded = false;
	private static bool IsStoreLoading;

	public BoloIAP()
	{
	}
	
	public static void Initialize()
	{
		//in order to work with a product it have to be added to manager
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(PRODUCT_NO_ADS);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(PRODUCT_GET_COIN_500);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(PRODUCT_GET_COIN_1000);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.AddProduct(PRODUCT_GET_COIN_5000);
		
		//This event is fired every time store finishs product purchase
		AndroidInAppPurchaseManager.ActionProductPurchased += PurchaseFinished;
	}
	
	// static
	private static void UnlockProduct(string _ID_Product)
	{
		// An SKU matching no case unlocks nothing, but PurchaseFinished still reports IAPFinished.
		switch(_ID_Product)
		{
		case PRODUCT_NO_ADS:
		{
			// Stored as 1. Buying again or restoring only rewrites the same value.
			PlayerPrefs.SetInt("KeyIAP_NoAds", 1);
			WindowHelper.Instance.CreateWindow("Ads Removal Succeed", "All interstitial ads were removed.", 150.0f, 100.0f);
		}
			break;
			
		case PRODUCT_GET_COIN_500:
		{
			OnUnlockProducts_GetCoin(500);
			WindowHelper.Instance.CreateWindow("Purchase Succeed", "You got 500 Bolo Bird coins.", 150.0f, 100.0f);
		}
			break;
			
		case PRODUCT_GET_COIN_1000:
		{
			OnUnlockProducts_GetCoin(1000);
			WindowHelper.Instance.CreateWindow("Purchase Succeed", "You got 1000 Bolo Bird coins.", 150.0f, 100.0f);
		}
			break;
			
		case PRODUCT_GET_COIN_5000:
		{
			OnUnlockProducts_GetCoin(5000);
			WindowHelper.Instance.CreateWindow("Purchase Succeed", "You got 5000 Bolo Bird coins.", 150.0f, 100.0f);
		}
			break;
		}
	}
	
	// static
	private static void OnUnlockProducts_GetCoin(int _delta)
	{
		// Both coin keys are updated together through Code, with 99999999 passed beside the delta.
		Code.AddValueToPlayerPrefs (_delta, 99999999, "Code1_Coin", "Code2_Coin");
		_delta = 0;
		// These boards exist only in some scenes. When they are absent, the refresh is skipped and
		// the new balance appears when they next read it.
		if (CoinBoard.Instance != null) {
			CoinBoard.Instance.Print();
		}
		if (Characters_GUI_Manager.Instance != null) {
			Characters_GUI_Manager.Instance.OnIAPSucceed_GetCoins();
		}
	}
	
	// static
	private static void IAPStart()
	{
		// Without an open IAP window the status notification is dropped. The same holds for the
		// other IAPFinished helpers.
		if (Window_IAP.Instance != null) {
			Window_IAP.Instance.IAPStart ();
		}
	}
	
	// static
	private static void IAPFinished()
	{
		if (Window_IAP.Instance != null) {
			Window_IAP.Instance.IAPFinished ();
		}
	}
	
	// static
	private static void IAPFinished_ConnectionFailed()
	{
		if (Window_IAP.Instance != null) {
			Window_IAP.Instance.IAPFinished_ConnectionFailed ();
		}
	}
	
	// static
	private static void IAPFinished_PurchaseFailed()
	{
		if (Window_IAP.Instance != null) {
			Window_IAP.Instance.IAPFinished_PurchaseFailed ();
		}
	}
	
	// static
	private static void IAPFinished_RestoreFailed()
	{
		if (Window_IAP.Instance != null) {
			Window_IAP.Instance.IAPFinished_RestoreFailed ();
		}
	}
	
	// static
	private static void PurchaseFinished(BillingResult result) {
		if(result.isSuccess) {
			// Unlock before IAPFinished so the coins or flag are written before the window reacts.
			UnlockProduct(result.purchase.SKU);
			IAPFinished ();
		} else {
			IAPFinished_PurchaseFailed ();
		}
	}

	public static void PurchaseProduct_Get500Coins()
	{
		IAPStart ();
		// Store already set up: skip LoadStore and go straight to retrieving details.
		if (IsStoreLoaded) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_Get500Coins;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
			return;
		}
		
		// A tap while setup is still pending is reported as a connection failure rather than
		// queued.
		if (IsStoreLoading) {
			IAPFinished_ConnectionFailed ();
			return;
		}
		
		//Load Store "LoadStore" API methods should go first before doing anything else.
		IsStoreLoading = true;
		// Subscribed before LoadStore so the setup result is caught even if it arrives during the
		// call.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += StoreLoaded_Get500Coins;
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore (BASE_64_KEY);
		
	}
	
	private static void StoreLoaded_Get500Coins(BillingResult result) {
		// Removing itself first makes the handler run once per request. A later setup result then
		// cannot restart this product's flow.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= StoreLoaded_Get500Coins;
		// Cleared on failure too, so the next tap retries LoadStore.
		IsStoreLoading = false;
		
		//if everything goes well, we can allow purchasing consumable item
		if(result.isSuccess) {
			IsStoreLoaded = true;
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_Get500Coins;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
	
	private static void RetrieveFinished_Get500Coins(BillingResult result) {
		// Removed before branching so each retrieve result drives exactly one flow.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= RetrieveFinished_Get500Coins;
		if(result.isSuccess) {
			
			//Ok, now we are checking inventory if that item was already purchased
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(PRODUCT_GET_COIN_500)) {
				//everything is purchased for this app
				//let's check now, if that item can be consumed:
				AndroidInAppPurchaseManager.ActionProductConsumed += ConsumeFinished_Get500Coins;
				SA_Singleton<AndroidInAppPurchaseManager>.instance.Consume(PRODUCT_GET_COIN_500);
				
			} else {
				//item is available for purchase
				SA_Singleton<AndroidInAppPurchaseManager>.instance.Purchase(PRODUCT_GET_COIN_500);
			}
			
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}

	private static void ConsumeFinished_Get500Coins(BillingResult result) {
		AndroidInAppPurchaseManager.ActionProductConsumed -= ConsumeFinished_Get500Coins;
		if(result.isSuccess) {
			// A purchase starts only after the consume succeeds. Coins are granted later in
			// PurchaseFinished.
			SA_Singleton<AndroidInAppPurchaseManager>.instance.Purchase(PRODUCT_GET_COIN_500);
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}

	/// <summary>
	/// Same sequence as the 500-coin purchase, with its own handlers so concurrent flows do not
	/// share callbacks.
	/// </summary>
	public static void PurchaseProduct_Get1000Coins()
	{
		IAPStart ();
		if (IsStoreLoaded) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_Get1000Coins;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
			return;
		}
		
		if (IsStoreLoading) {
			IAPFinished_ConnectionFailed ();
			return;
		}
		
		//Load Store "LoadStore" API methods should go first before doing anything else.
		IsStoreLoading = true;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += StoreLoaded_Get1000Coins;
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore (BASE_64_KEY);
		
	}
	
	private static void StoreLoaded_Get1000Coins(BillingResult result) {
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= StoreLoaded_Get1000Coins;
		IsStoreLoading = false;
		
		//if everything goes well, we can allow purchasing consumable item
		if(result.isSuccess) {
			IsStoreLoaded = true;
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_Get1000Coins;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
	
	private static void RetrieveFinished_Get1000Coins(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= RetrieveFinished_Get1000Coins;
		if(result.isSuccess) {
			
			//Ok, now we are checking inventory if that item was already purchased
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(PRODUCT_GET_COIN_1000)) {
				//everything is purchased for this app
				//let's check now, if that item can be consumed:
				AndroidInAppPurchaseManager.ActionProductConsumed += ConsumeFinished_Get1000Coins;
				SA_Singleton<AndroidInAppPurchaseManager>.instance.Consume(PRODUCT_GET_COIN_1000);
				
			} else {
				//item is available for purchase
				SA_Singleton<AndroidInAppPurchaseManager>.instance.Purchase(PRODUCT_GET_COIN_1000);
			}
			
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
	
	private static void ConsumeFinished_Get1000Coins(BillingResult result) {
		AndroidInAppPurchaseManager.ActionProductConsumed -= ConsumeFinished_Get1000Coins;
		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.Purchase(PRODUCT_GET_COIN_1000);
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}

	/// <summary>
	/// Same sequence as the 500-coin purchase, with its own handlers so concurrent flows do not
	/// share callbacks.
	/// </summary>
	public static void PurchaseProduct_Get5000Coins()
	{
		IAPStart ();
		if (IsStoreLoaded) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_Get5000Coins;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
			return;
		}
		
		if (IsStoreLoading) {
			IAPFinished_ConnectionFailed ();
			return;
		}
		
		//Load Store "LoadStore" API methods should go first before doing anything else.
		IsStoreLoading = true;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += StoreLoaded_Get5000Coins;
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore (BASE_64_KEY);
		
	}
	
	private static void StoreLoaded_Get5000Coins(BillingResult result) {
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= StoreLoaded_Get5000Coins;
		IsStoreLoading = false;
		
		//if everything goes well, we can allow purchasing consumable item
		if(result.isSuccess) {
			IsStoreLoaded = true;
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_Get5000Coins;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
	
	private static void RetrieveFinished_Get5000Coins(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= RetrieveFinished_Get5000Coins;
		if(result.isSuccess) {
			
			//Ok, now we are checking inventory if that item was already purchased
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(PRODUCT_GET_COIN_5000)) {
				//everything is purchased for this app
				//let's check now, if that item can be consumed:
				AndroidInAppPurchaseManager.ActionProductConsumed += ConsumeFinished_Get5000Coins;
				SA_Singleton<AndroidInAppPurchaseManager>.instance.Consume(PRODUCT_GET_COIN_5000);
				
			} else {
				//item is available for purchase
				SA_Singleton<AndroidInAppPurchaseManager>.instance.Purchase(PRODUCT_GET_COIN_5000);
			}
			
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
	
	private static void ConsumeFinished_Get5000Coins(BillingResult result) {
		AndroidInAppPurchaseManager.ActionProductConsumed -= ConsumeFinished_Get5000Coins;
		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.Purchase(PRODUCT_GET_COIN_5000);
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
	
	public static void PurchaseProduct_NoAds()
	{
		IAPStart ();
		if (IsStoreLoaded) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_NoAds;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
			return;
		}
		
		if (IsStoreLoading) {
			IAPFinished_ConnectionFailed ();
			return;
		}
		
		//Load Store "LoadStore" API methods should go first before doing anything else.
		IsStoreLoading = true;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += StoreLoaded_NoAds;
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore (BASE_64_KEY);
		
	}
	
	private static void StoreLoaded_NoAds(BillingResult result) {
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= StoreLoaded_NoAds;
		IsStoreLoading = false;
		
		if(result.isSuccess) {
			IsStoreLoaded = true;
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_NoAds;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
	
	private static void RetrieveFinished_NoAds(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= RetrieveFinished_NoAds;
		if(result.isSuccess) {
			
			//Ok, now we are checking inventory if that item was already purchased
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(PRODUCT_NO_ADS)) {
				// NoAds is never consumed. If it is already owned, it is unlocked again without a
				// new charge.
				UnlockProduct(PRODUCT_NO_ADS);
				IAPFinished ();
			} else {
				//item is available for purchase
				SA_Singleton<AndroidInAppPurchaseManager>.instance.Purchase(PRODUCT_NO_ADS);
			}
			
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
	
	/// <summary>
	/// Restore never starts a purchase. It only checks the retrieved inventory for NoAds.
	/// </summary>
	public static void PurchaseProduct_RestoreNoAds()
	{
		IAPStart ();
		if (IsStoreLoaded) {
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_RestoreNoAds;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
			return;
		}
		
		if (IsStoreLoading) {
			IAPFinished_ConnectionFailed ();
			return;
		}
		
		//Load Store "LoadStore" API methods should go first before doing anything else.
		IsStoreLoading = true;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += StoreLoaded_RestoreNoAds;
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore (BASE_64_KEY);
		
	}
	
	private static void StoreLoaded_RestoreNoAds(BillingResult result) {
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= StoreLoaded_RestoreNoAds;
		IsStoreLoading = false;
		
		if(result.isSuccess) {
			IsStoreLoaded = true;
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += RetrieveFinished_RestoreNoAds;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.RetrieveProducDetails();
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
	
	private static void RetrieveFinished_RestoreNoAds(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= RetrieveFinished_RestoreNoAds;
		if(result.isSuccess) {
			//Ok, now we are checking inventory if that item was already purchased
			if(SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.IsProductPurchased(PRODUCT_NO_ADS)) {
				UnlockProduct(PRODUCT_NO_ADS);
				IAPFinished ();
			} else {
				// Reached when the inventory was retrieved but NoAds is not owned. This is
				// distinct from a connection failure.
				IAPFinished_RestoreFailed ();
			}
			
		} else {
			IAPFinished_ConnectionFailed ();
		}
	}
}
