/*
 * Wraps an ad controller's interstitial ads. Initialize_OnStart sets the unit ids and subscribes
 * to the loaded, closed and failed events. LoadAds requests a load and marks it pending, the
 * loaded event arms ShowAD, and closing or failing clears the pending mark so the next LoadAds
 * requests again. Disable unsubscribes and destroys the controller's game object.
 */
using UnityEngine;

public class Ads {

	// static
	private const string MY_BANNERS_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	/// <summary>
	/// Set only by the loaded event and cleared when the ad closes, so an ad shows at most once per
	/// load.
	/// </summary>
	private bool isAdsReady;

	/// <summary>
	/// 0 means no load pending; 1 means a load was requested and no close or failure has come back
	/// yet.
	/// </summary>
	private int stateM;

	public Ads()
	{
	}

	/// <summary>
	/// False means nothing was shown, so the caller can carry on without an ad.
	/// </summary>
	public bool ShowAD()
	{
		if (isAdsReady) {
			SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
			return true;
		}
		return false;
	}

	public void Initialize_OnStart()
	{	
		SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLoaded += OnInterstisialsLoaded;
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialClosed += OnInterstitialClosed;
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
	}

	public void Disable()
	{
		// unregistering from admob events
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLoaded -= OnInterstisialsLoaded;
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialClosed -= OnInterstitialClosed;
		SA_Singleton<AndroidAdMobController>.instance.OnInterstitialFailedLoading -= OnInterstitialFailedLoading;

		if(SA_Singleton<AndroidAdMobController>.Instance != null) {
			MonoBehaviour.Destroy(SA_Singleton<AndroidAdMobController>.Instance.gameObject);
		}
	}

	public void LoadAds()
	{
		// Any value but 0 does nothing, so repeated calls while a load is pending send no extra
		// requests.
		switch(stateM)
		{
		case 0:
			SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
			stateM = 1;
			break;
		}
	}


	// event
	private void OnInterstisialsLoaded()
	{
		isAdsReady = true;
	}

	private void OnInterstitialClosed()
	{
		// this means ads already used
		isAdsReady = false;
		stateM = 0;
	}

	/// <summary>
	/// isAdsReady is left unchanged here.
	/// </summary>
	private void OnInterstitialFailedLoading()
	{
		// this means load ads failed, try load again
		stateM = 0;
	}
}
