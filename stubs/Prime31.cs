// Stand-in for Prime31's Flurry plugin (no ad service here): a space gets an ad when FLURRY_FILL=1,
// or when a host sets FlurryAds.hasAds; the answer's event is raised at once, inside the call,
// and a shown ad's video ends when the host calls playToEnd.
using System;
using System.Collections.Generic;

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
		private static HashSet<string> shown = new HashSet<string>();

		public static void enableAds(bool enableTestAds) { Console.WriteLine("Flurry enableAds"); }

		public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement placement)
		{
			(hasAds ? FlurryAndroidManager.spaceDidReceiveAdEvent : FlurryAndroidManager.spaceDidFailToReceiveAdEvent)?.Invoke(adSpace);
		}

		public static void displayAd(string adSpace, FlurryAdPlacement placement, long timeout)
		{
			shown.Add(adSpace);
			Console.WriteLine("Flurry displayAd " + adSpace);
		}

		public static void removeAd(string adSpace)
		{
			shown.Remove(adSpace);
			Console.WriteLine("Flurry removeAd " + adSpace);
		}

		// The host's side: the video of an ad on show plays to its end.
		public static void playToEnd(string adSpace)
		{
			if (shown.Contains(adSpace)) FlurryAndroidManager.onVideoCompletedEvent?.Invoke(adSpace);
		}
	}

	public static class FlurryAndroidManager
	{
		public static Action<string> adAvailableForSpaceEvent, adNotAvailableForSpaceEvent, onAdClosedEvent, onApplicationExitEvent,
			onRenderFailedEvent, spaceDidFailToReceiveAdEvent, spaceDidReceiveAdEvent, onAdClickedEvent, onAdOpenedEvent, onVideoCompletedEvent;
	}
}
