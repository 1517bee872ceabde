/*
 * Shows an InMobi interstitial. Start initializes the SDK with the interstitial id.
 * ShowInterstitial clears disableInterstitial and loads "interstitial1". Whichever event comes
 * first after that request acts: a load shows the ad, and a failure hands the request to
 * AdNetworkSelectManager. The flag is then set, so later events are ignored until the next
 * ShowInterstitial.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyInmobiManagerInterstitial : MonoBehaviour {
	
	public MyAdNetworkSelectManager AdNetworkSelectManager;
	private bool disableInterstitial;
	
	private void OnEnable()
	{
		InMobiAndroidManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
		InMobiAndroidManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
	}
	
	private void OnDisable()
	{
		InMobiAndroidManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
		InMobiAndroidManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
	}

	void Start () {
		InitializeInmobi();
	}

	public void InitializeInmobi()
	{
		Dictionary<string, string> dictParam = new Dictionary<string, string>();
		dictParam.Add("age", "17");			
		InMobiAndroid.init(MyGameConstants.INMOBI_INTERSTITIAL_ID, dictParam);	
	}

	public void ShowInterstitial()
	{
		// Clearing the flag lets the next loaded or failed event act.
		disableInterstitial = false;
		Dictionary<string, string> dictPlaceHolder = new Dictionary<string, string>();
		dictPlaceHolder.Add(string.Empty, string.Empty);
		InMobiAndroid.loadInterstitial(MyGameConstants.INMOBI_INTERSTITIAL_PLACEMENT_ID, "interstitial1", string.Empty, dictPlaceHolder);
	}

	private void onInterstitialFailedEvent( string error )
	{
		// Example: a failure followed by a load event triggers only the fallback, because the
		// failure sets the flag and the load is then ignored.
		if(!disableInterstitial)
		{
			AdNetworkSelectManager.ShowInterstitial_TryAnother();
			disableInterstitial = true;
		}
	}

	private void onInterstitialLoadedEvent()
	{
		if(!disableInterstitial)
		{
			// Uses the same "interstitial1" name that ShowInterstitial loaded.
			InMobiAndroid.showInterstitial("interstitial1");
			disableInterstitial = true;
		}
	}

	/// <summary>
	/// The error text is not used; the banner slot is handed to AdNetworkSelectManager.
	/// </summary>
	private void onBannerRequestFailedEvent( string error )
	{
		AdNetworkSelectManager.ShowBanner_TryAnother();
	}
}
