// Stand-in for the Android Native plugin's AdMob controller, a plain ad service: an interstitial
// loads at once, and showing it writes a line and closes it.
using System;
using UnityEngine;

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public event Action OnInterstitialLoaded = delegate { };
	public event Action OnInterstitialClosed = delegate { };
	public event Action OnInterstitialFailedLoading = delegate { };

	public void Init(string bannersUnitId)
	{
	}

	public void SetInterstisialsUnitID(string interstisialsUnitId)
	{
	}

	public void LoadInterstitialAd()
	{
		OnInterstitialLoaded();
	}

	public void ShowInterstitialAd()
	{
		Debug.Log("ad: interstitial shown");
		OnInterstitialClosed();
	}
}
