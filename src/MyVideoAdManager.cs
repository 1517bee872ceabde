/*
 * Limits rewarded videos per day. PlayVideo asks Flurry only while today's count is below the
 * maximum, and a reward adds coins and stores the count plus one with today's date. A count saved
 * under any other date reads as 0, so the limit starts over each day.
 */
using UnityEngine;
using System;

public class MyVideoAdManager : MonoBehaviour {

	public MyFlurryManager FlurryManager;

	public void PlayVideo()
	{
		if(VideosRewardedToday() >= MyGameConstants.MAX_VIDEO_PLAY_PER_DAY)
		{
			Debug.Log("MyVideoAdManager. No more videos today");
			return;
		}
		FlurryManager.PlayVideo();
	}

	public void giveCoinsForPlayingVideo()
	{
		MyPlayerPrefsManager.saveCoin(MyPlayerPrefsManager.loadCoin() + MyGameConstants.COIN_WATCH_VIDEO);
		MyPlayerPrefsManager.saveVideoCount(VideosRewardedToday() + 1);
		MyPlayerPrefsManager.saveVideoDate(Today());
	}

	public void ShowVideo_TryAnother()
	{
		Debug.Log("MyVideoAdManager. No video available");
	}

	private int VideosRewardedToday()
	{
		if(MyPlayerPrefsManager.loadVideoDate().Equals(Today()))
			return MyPlayerPrefsManager.loadVideoCount();
		return 0;
	}

	private string Today()
	{
		return DateTime.Today.ToString("yyyy-MM-dd");
	}
}
