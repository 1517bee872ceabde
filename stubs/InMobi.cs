// Stand-in for InMobi's Android plugin (no ad service here): a request gets an ad when INMOBI_FILL=1,
// or when a host sets InMobiAndroid.hasAds; the answer's event is raised at once, inside the call.
using System;
using System.Collections.Generic;

public enum InMobiAdPosition { BottomCenter }

public static class InMobiAndroid
{
	public static bool hasAds = Environment.GetEnvironmentVariable("INMOBI_FILL") == "1";

	public static void init(string appId, Dictionary<string, string> parameters) { Console.WriteLine("InMobi init"); }

	public static void createBanner(long placementId, string bannerName, InMobiAdPosition position, int width, int height, int refreshInterval, string keywords, Dictionary<string, string> parameters)
	{
		Console.WriteLine("InMobi createBanner " + bannerName + " " + width + "x" + height);
	}

	public static void loadBanner(string bannerName)
	{
		if (hasAds) Console.WriteLine("InMobi banner shown " + bannerName);
		else InMobiAndroidManager.onBannerRequestFailedEvent?.Invoke("no fill");
	}

	public static void destroyBanner(string bannerName) { Console.WriteLine("InMobi destroyBanner " + bannerName); }

	public static void loadInterstitial(long placementId, string interstitialName, string keywords, Dictionary<string, string> parameters)
	{
		if (hasAds) InMobiAndroidManager.onInterstitialLoadedEvent?.Invoke();
		else InMobiAndroidManager.onInterstitialFailedEvent?.Invoke("no fill");
	}

	public static void showInterstitial(string interstitialName) { Console.WriteLine("InMobi showInterstitial " + interstitialName); }
}

public static class InMobiAndroidManager
{
	public static Action<string> onBannerRequestFailedEvent, onInterstitialFailedEvent;
	public static Action onInterstitialLoadedEvent;
}
