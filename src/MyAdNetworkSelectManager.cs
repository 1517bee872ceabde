using UnityEngine;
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
		bannerNetwork++;
		if(bannerNetwork >= adNetworks.Length)
		{
			Debug.Log("MyAdNetworkSelectManager. No banner is shown");
			return;
		}
		switch(adNetworks[bannerNetwork])
		{
			case "flurry": FlurryManager.ShowBanner(bannerSize); break;
			case "inmobi": InmobiManagerBanner.ShowBanner(bannerSize); break;
			default: ShowBanner_TryAnother(); break;
		}
	}

	public void ShowInterstitial()
	{
		interstitialNetwork = -1;
		ShowInterstitial_TryAnother();
	}

	public void ShowInterstitial_TryAnother()
	{
		interstitialNetwork++;
		if(interstitialNetwork >= adNetworks.Length)
		{
			Debug.Log("MyAdNetworkSelectManager. No interstitial is shown");
			return;
		}
		switch(adNetworks[interstitialNetwork])
		{
			case "flurry": FlurryManager.ShowInterstitial(); break;
			case "inmobi": InmobiManagerInterstitial.ShowInterstitial(); break;
			default: ShowInterstitial_TryAnother(); break;
		}
	}

	public void DestroyBanner()
	{
		switch(adNetworks[System.Math.Min(bannerNetwork, adNetworks.Length - 1)])
		{
			case "flurry": FlurryManager.DestroyBanner(); break;
			case "inmobi": InmobiManagerBanner.DestroyBanner(); break;
		}
	}
}
