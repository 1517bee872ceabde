// Stand-in for Prime31's Flurry plugin (no ad service here): a space gets an ad when FLURRY_FILL=1,
// or when a host sets FlurryAds.hasAds; the answer's event is raised at once, inside the call.
using System;

namespace Prime31
{
	public enum FlurryAdPlacement { BottomBanner, Custom }

	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableCrashReporting) { Console.WriteLine("Flurry startSession"); }
	}

	public static class FlurryAds
	{
		public static bool hasAds = Environment.GetEnvironmentVariable("FLURRY_FILL") == "1";

		public static void enableAds(bool enableTestAds) { Console.WriteLine("Flurry enableAds"); }

		public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement placement)
		{
			(hasAds ? FlurryAndroidManager.spaceDidReceiveAdEvent : FlurryAndroidManager.spaceDidFailToReceiveAdEvent)?.Invoke(adSpace);
		}

		public static void displayAd(string adSpace, FlurryAdPlacement placement, long timeout) { Console.WriteLine("Flurry displayAd " + adSpace); }

		public static void removeAd(string adSpace) { Console.WriteLine("Flurry removeAd " + adSpace); }
	}

	public static class FlurryAndroidManager
	{
		public static Action<string> adAvailableForSpaceEvent, adNotAvailableForSpaceEvent, onAdClosedEvent, onApplicationExitEvent,
			onRenderFailedEvent, spaceDidFailToReceiveAdEvent, spaceDidReceiveAdEvent, onAdClickedEvent, onAdOpenedEvent, onVideoCompletedEvent;
	}
}
