/*
 * Chooses the ad network for banners and interstitials. Start downloads an order of names joined
 * by |, and keeps flurry then inmobi if the download fails or is blank. A request resets its
 * position to -1 and walks forward to the first known name. The _TryAnother methods resume from
 * where the last walk stopped, so calling one after a network fails asks the next network in the
 * order.
 */
using UnityEngine;
using System;
using System.Collections;

public class MyAdNetworkSelectManager : MonoBehaviour {

	public MyFlurryManager FlurryManager;
	public MyInmobiManagerBanner InmobiManagerBanner;
	public MyInmobiManagerInterstitial InmobiManagerInterstitial;

	private string[] adNetworks = new string[]{"flurry", "inmobi"};
	private MyBannerSizeEnum bannerSize;
	private int bannerNetwork;
	private int interstitialNetwork;

	private IEnumerator Start()
	{
		WWW adNetworkData = new WWW(MyGameConstants.AD_NETWORK_SELECT_URL);
		yield return adNetworkData;
		if(adNetworkData.error == null && adNetworkData.text.Trim() != string.Empty)
		{
			adNetworks = adNetworkData.text.Trim().Split('|');
		}
		Debug.Log("MyAdNetworkSelectManager. Ad networks: " + string.Join("|", adNetworks));
	}

	public void ShowBanner(MyBannerSizeEnum selectedBannerSize)
	{
		bannerSize = selectedBannerSize;
		bannerNetwork = -1;
		ShowBanner_TryAnother();
	}

	public void ShowBanner_TryAnother()
	{
		ShowThroughNextNetwork(ref bannerNetwork, "banner", () => FlurryManager.ShowBanner(bannerSize), () => InmobiManagerBanner.ShowBanner(bannerSize));
	}

	public void ShowInterstitial()
	{
		interstitialNetwork = -1;
		ShowInterstitial_TryAnother();
	}

	public void ShowInterstitial_TryAnother()
	{
		ShowThroughNextNetwork(ref interstitialNetwork, "interstitial", FlurryManager.ShowInterstitial, InmobiManagerInterstitial.ShowInterstitial);
	}

	//Asks the next network of the order that this manager knows; a network without ads calls back the _TryAnother method
	private void ShowThroughNextNetwork(ref int network, string adKind, Action showFlurry, Action showInmobi)
	{
		// Incrementing first makes a position of -1 start at index 0, and makes a retry skip the
		// network that just failed; unknown names are passed over.
		for(network++ ; network < adNetworks.Length ; network++)
		{
			switch(adNetworks[network])
			{
				case "flurry": showFlurry(); return;
				case "inmobi": showInmobi(); return;
			}
		}
		Debug.Log("MyAdNetworkSelectManager. No " + adKind + " is shown");
	}

	public void DestroyBanner()
	{
		// A walk that ran off the end leaves the position equal to the length, and Math.Min clamps
		// it to the last entry.
		switch(adNetworks[Math.Min(bannerNetwork, adNetworks.Length - 1)])
		{
			case "flurry": FlurryManager.DestroyBanner(); break;
			case "inmobi": InmobiManagerBanner.DestroyBanner(); break;
		}
	}
}
