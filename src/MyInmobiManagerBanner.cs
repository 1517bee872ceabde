/*
 * Shows a bottom-centered InMobi banner. Start initializes the SDK with the banner id and an age
 * parameter. ShowBanner creates and loads the banner under the name "banner1" in the size the enum
 * selects, and DestroyBanner removes that same name. If the banner request fails,
 * AdNetworkSelectManager is asked to try another network.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyInmobiManagerBanner : MonoBehaviour {
	
	public MyAdNetworkSelectManager AdNetworkSelectManager;
	private bool disableInterstitial;
	
	private void OnEnable()
	{
		InMobiAndroidManager.onBannerRequestFailedEvent += onBannerRequestFailedEvent;
	}
	
	private void OnDisable()
	{
		InMobiAndroidManager.onBannerRequestFailedEvent -= onBannerRequestFailedEvent;
	}
	
	void Start () {
		InitializeInmobi();
	}

	public void InitializeInmobi()
	{
		Dictionary<string, string> dictParam = new Dictionary<string, string>();
		dictParam.Add("age", "17");			
		InMobiAndroid.init(MyGameConstants.INMOBI_BANNER_ID, dictParam);	
	}

	public void ShowBanner(MyBannerSizeEnum selectedBannerSize)
	{
		// Only the two listed sizes create a banner. Any other value, including Empty, does
		// nothing. The 320x50 banner passes a dictionary holding one empty key and value, while
		// the 728x90 banner passes null.
		switch(selectedBannerSize)
		{
		case MyBannerSizeEnum.Banner_320x50:
			Dictionary<string, string> dictPlaceHolder = new Dictionary<string, string>();
			dictPlaceHolder.Add(string.Empty, string.Empty);
			InMobiAndroid.createBanner(MyGameConstants.INMOBI_BANNER_PLACEMENT_ID, "banner1", InMobiAdPosition.BottomCenter, 320, 50, 30, string.Empty, dictPlaceHolder);	
			InMobiAndroid.loadBanner("banner1");
			break;
		case MyBannerSizeEnum.Banner_728x90:
			InMobiAndroid.createBanner(MyGameConstants.INMOBI_BANNER_PLACEMENT_ID, "banner1", InMobiAdPosition.BottomCenter, 728, 90, 30, string.Empty, null);	
			InMobiAndroid.loadBanner("banner1");
			break;
		}
	}

	public void DestroyBanner() {
		// Uses the same "banner1" name that ShowBanner created.
		InMobiAndroid.destroyBanner ("banner1");
	}

	private void onBannerRequestFailedEvent( string error )
	{
		// The error text is not used.
		AdNetworkSelectManager.ShowBanner_TryAnother();
	}
}
