/*
 * Reads and writes each of the game's saved values through PlayerPrefs under its own key; while
 * nothing is saved, loads give 0 or an empty string.
 */
using UnityEngine;

public class MyPlayerPrefsManager {

	public static int loadZeroIfFirstTime()
	{
		return PlayerPrefs.GetInt("ZeroIfFirstTime", 0);
	}

	public static void saveZeroIfFirstTime(int value)
	{
		PlayerPrefs.SetInt("ZeroIfFirstTime", value);
	}

	public static int loadCoin()
	{
		return PlayerPrefs.GetInt("Coin", 0);
	}

	public static void saveCoin(int coin)
	{
		PlayerPrefs.SetInt("Coin", coin);
	}

	public static string loadLanguage()
	{
		return PlayerPrefs.GetString("GameLanguage", string.Empty);
	}

	public static void saveLanguage(string language)
	{
		PlayerPrefs.SetString("GameLanguage", language);
	}

	/// <summary>
	/// MyVideoAdManager saves this date as yyyy-MM-dd text and compares it with today.
	/// </summary>
	public static string loadVideoDate()
	{
		return PlayerPrefs.GetString("VideoDate", string.Empty);
	}

	public static void saveVideoDate(string date)
	{
		PlayerPrefs.SetString("VideoDate", date);
	}

	public static int loadVideoCount()
	{
		return PlayerPrefs.GetInt("VideoCount", 0);
	}

	public static void saveVideoCount(int count)
	{
		PlayerPrefs.SetInt("VideoCount", count);
	}
}
