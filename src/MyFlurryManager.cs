/*
 * Shows Flurry banner, interstitial and video ads by asking the SDK to fetch an ad space and
 * displaying it only when a receive event arrives for that space. The public Show and Play methods
 * start a fetch, and the event handlers subscribed in OnEnable finish the work: they display the
 * ad, or hand the request to AdNetworkSelectManager or VideoAdManager so another network can try.
 * The isBannerVisible and isInterstitialVisible flags are shared between the requests and the
 * handlers, so each request displays its ad at most once. A completed video is removed and pays
 * out coins through VideoAdManager.
 */
using UnityEngine;
using System;
using Prime31;

public class MyFlurryManager : MonoBehaviour
{
	/// <summary>
	/// Must be assigned before a banner or interstitial failure event arrives, because the failure
	/// handlers call it with no null check.
	/// </summary>
	public MyAdNetworkSelectManager AdNetworkSelectManager;
	public MyVideoAdManager VideoAdManager;
	
	/// <summary>
	/// ShowBanner sets this to false before a fetch, and spaceDidReceiveAdEvent sets it to true
	/// once it displays the banner, so a repeated receive event is ignored.
	/// </summary>
	private bool isBannerVisible;
	private bool isInterstitialVisible;

	/// <summary>
	/// Every += here has a matching -= in OnDisable. Without that pairing, re-enabling the
	/// component would attach duplicate handlers and each event would be handled twice.
	/// </summary>
	private void OnEnable()
	{
		FlurryAndroidManager.adAvailableForSpaceEvent += adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent += adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent += onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent += onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent += onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent += spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent += spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent += onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent += onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent += onVideoCompletedEvent;
	}

	private void OnDisable()
	{
		FlurryAndroidManager.adAvailableForSpaceEvent -= adAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent -= adNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent -= onAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent -= onApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent -= onRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= spaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent -= spaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent -= onAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent -= onAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent -= onVideoCompletedEvent;
	}
	
	void Start() 
	{
		// Unity runs Start after OnEnable, so the handlers are already subscribed when the session
		// begins.
		FlurryAnalytics.startSession(MyGameConstants.FLURRY_APP_API_KEY, true);
		FlurryAds.enableAds(false);
	}

	public void ShowBanner(MyBannerSizeEnum selectedBannerSize)
	{
		// An Empty size requests nothing and leaves the flag alone. Every other size fetches the
		// same BottomBanner placement, so the size value is not otherwise used.
		if (selectedBannerSize == MyBannerSizeEnum.Empty) return;
		isBannerVisible = false;
		FlurryAds.fetchAdsForSpace(MyGameConstants.FLURRY_ID_BANNER, FlurryAdPlacement.BottomBanner);
	}

	public void ShowInterstitial()
	{
		// The flag is reset before the fetch so that the next receive event for the interstitial
		// space is allowed to display it.
		isInterstitialVisible = false;
		FlurryAds.fetchAdsForSpace(MyGameConstants.FLURRY_ID_INTERSTITIAL, FlurryAdPlacement.Custom);		
	}

	public void PlayVideo()
	{
		// Video has no visibility flag, so every receive event for the video space displays it
		// again.
		FlurryAds.fetchAdsForSpace(MyGameConstants.FLURRY_ID_VIDEO, FlurryAdPlacement.Custom);	
	}

	public void DestroyBanner()
	{
		Debug.Log("My Flurry DestroyBanner");
		// isBannerVisible is not reset here; the next ShowBanner clears it before fetching.
		FlurryAds.removeAd(MyGameConstants.FLURRY_ID_BANNER);
	}

	private void adAvailableForSpaceEvent( string adSpace )
	{
		Debug.Log( "My Flurry adAvailableForSpaceEvent: " + adSpace );
	}
	
	
	/// <summary>
	/// Handled the same way as spaceDidFailToReceiveAdEvent. The banner falls back without
	/// removeAd, while the interstitial and video spaces are removed first. An unknown space is
	/// only logged, and a null adSpace would throw on Equals.
	/// </summary>
	private void adNotAvailableForSpaceEvent( string adSpace )
	{
		Debug.Log( "My Flurry adNotAvailableForSpaceEvent: " + adSpace );
		if(adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER))
		{
			AdNetworkSelectManager.ShowBanner_TryAnother();
			isBannerVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL))
		{
			FlurryAds.removeAd(adSpace);
			AdNetworkSelectManager.ShowInterstitial_TryAnother();
			isInterstitialVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO))
		{
			FlurryAds.removeAd(adSpace);
			VideoAdManager.ShowVideo_TryAnother();
		}
	}
	
	
	private void spaceDidFailToReceiveAdEvent( string adSpace )
	{
		Debug.Log( "My Flurry spaceDidFailToReceiveAdEvent: " + adSpace );
		if(adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER))
		{
			AdNetworkSelectManager.ShowBanner_TryAnother();
			isBannerVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL))
		{
			FlurryAds.removeAd(adSpace);
			AdNetworkSelectManager.ShowInterstitial_TryAnother();
			isInterstitialVisible = false;
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO))
		{
			FlurryAds.removeAd(adSpace);
			VideoAdManager.ShowVideo_TryAnother();
		}
	}

	
	/// <summary>
	/// Example: ShowBanner sets isBannerVisible to false, and the first receive for the banner
	/// space displays it and sets the flag to true. A second receive for that space then does
	/// nothing until ShowBanner is called again.
	/// </summary>
	private void spaceDidReceiveAdEvent( string adSpace )
	{
		Debug.Log( "My Flurry spaceDidReceiveAdEvent: " + adSpace );
		if(adSpace.Equals(MyGameConstants.FLURRY_ID_BANNER))
		{
			if(!isBannerVisible) 
			{
				FlurryAds.displayAd(MyGameConstants.FLURRY_ID_BANNER, FlurryAdPlacement.BottomBanner, 1000 );
				isBannerVisible = true;
			}
		}

		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_INTERSTITIAL))
		{
			if(!isInterstitialVisible) 
			{
				FlurryAds.displayAd(MyGameConstants.FLURRY_ID_INTERSTITIAL, FlurryAdPlacement.Custom, 1000 );
				isInterstitialVisible = true;
			}
		}
		else if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO))
		{
			FlurryAds.displayAd(MyGameConstants.FLURRY_ID_VIDEO, FlurryAdPlacement.Custom, 1000 );
		}
	}
	
	
	private void onVideoCompletedEvent( string adSpace )
	{
		// removeAd runs for every space before the check, but coins are given only for the video
		// space.
		FlurryAds.removeAd(adSpace);
		Debug.Log( "My Flurry onVideoCompletedEvent: " + adSpace );
		if(adSpace.Equals(MyGameConstants.FLURRY_ID_VIDEO))
			VideoAdManager.giveCoinsForPlayingVideo();
	}
	
	private void onAdClosedEvent( string adSpace )
	{
		Debug.Log( "My Flurry onAdClosedEvent: " + adSpace );
		// The closed space is removed so that the next fetch starts without it. The visibility
		// flags are not changed here.
		FlurryAds.removeAd(adSpace);
	}
	
	/// <summary>
	/// This handler and the ones below only log the event.
	/// </summary>
	private void onApplicationExitEvent( string adSpace )
	{
		Debug.Log( "My Flurry onApplicationExitEvent: " + adSpace );
	}
	
	private void onRenderFailedEvent( string adSpace )
	{
		Debug.Log( "My Flurry onRenderFailedEvent: " + adSpace );
	}
		
	private void onAdClickedEvent( string adSpace )
	{
		Debug.Log( "My Flurry onAdClickedEvent: " + adSpace );
	}
	
	private void onAdOpenedEvent( string adSpace )
	{
		Debug.Log( "My Flurry onAdOpenedEvent: " + adSpace );
	}
}
