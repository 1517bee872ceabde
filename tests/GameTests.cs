/*
 * Runs the game's scripts end to end through Program's scene and commands, checking saved values,
 * scene state and printed lines against files served from one temporary folder. The engine, the
 * plugins and the settings are shared statics, so tests run one at a time and the constructor
 * resets them all: a fresh settings folder, an empty ad order file, no in-app ad file, no ad fill,
 * a reachable network, an empty scene and captured output.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Through the start's scene and commands; HTTP goes by http_proxy to stubs/webserver.py, serving a folder of the test's.
public class GameTests : IDisposable
{
	private static readonly string site = Directory.CreateTempSubdirectory().FullName;
	private static readonly Process server = StartServer();
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();

	private static Process StartServer()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Process process = Process.Start(new ProcessStartInfo("python3", "webserver.py " + port + " " + site));
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => process.Kill();
		// Waits until the server accepts a connection, for at most 100 tries 50 ms apart, about
		// five seconds.
		for (int i = 0; i < 100; i++)
		{
			try { new TcpClient("127.0.0.1", port).Dispose(); break; }
			catch (SocketException) { Thread.Sleep(50); }
		}
		// HttpClient honours http_proxy, so the game's http requests reach this server whatever
		// their host.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		return process;
	}

	public GameTests()
	{
		Assert.False(server.HasExited);
		// On Linux, .NET takes ApplicationData from XDG_CONFIG_HOME, so each test starts with no
		// PlayerPrefs and no data files, as on a first start.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory().FullName);
		File.WriteAllText(Path.Combine(site, "get_ad_network.php"), "");
		// Without local_ad.php the in-app ad list fails to load until a test writes the file.
		File.Delete(Path.Combine(site, "local_ad.php"));
		FlurryAds.hasAds = InMobiAndroid.hasAds = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Engine.Clear();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Clear();
	}

	private static void Start()
	{
		Program.BuildScene();
		Program.RunFrames();
	}

	/// <summary>
	/// Returns all output since the test began, not just this command's, so Contains can match
	/// earlier lines too.
	/// </summary>
	private string Run(string command)
	{
		Program.Run(command);
		Program.RunFrames();
		return output.ToString();
	}

	private static GameObject Find(string path)
	{
		return GameObject.Find("UI Root/Camera/" + path);
	}

	[Fact]
	public void FirstStartGivesCoinsAndCopiesTheFilesLaterStartsKeepTheGameState()
	{
		Start();
		Assert.Equal(MyGameConstants.COIN_FIRST_TIME, MyPlayerPrefsManager.loadCoin());
		Assert.True(Find("MainScreen").activeSelf);
		// The three files are marked and the coins changed to see what a second start overwrites.
		string[] files = new[] { MyGameConstants.FILE_QUESTION_NAME, MyGameConstants.FILE_GAMESTATE_NAME, MyGameConstants.FILE_HINT_NAME }
			.Select(f => Path.Combine(Application.persistentDataPath, f)).ToArray();
		foreach (string file in files) File.WriteAllText(file, "played");
		MyPlayerPrefsManager.saveCoin(5);

		Engine.Clear();
		Start();
		Assert.Equal(5, MyPlayerPrefsManager.loadCoin());
		// The second start rewrote the question file, here to empty, and left the game state and
		// hint files alone.
		Assert.Equal(new[] { "", "played", "played" }, files.Select(File.ReadAllText));
	}

	[Theory]
	[InlineData("es-ES", "Spanish")]
	[InlineData("fr-FR", "English")]
	public void LanguageIsTheSystemsWhenOfferedElseTheDefault(string culture, string language)
	{
		// es-ES reaches Application.systemLanguage as the neutral culture es, named Spanish. fr-FR
		// gives French, and for French the expected language is English.
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Start();
		Assert.Equal(language, MyPlayerPrefsManager.loadLanguage());
		Assert.Equal(language, Localization.language);
	}

	[Theory]
	[InlineData("banner 320x50", "", true, true, "Flurry displayAd " + MyGameConstants.FLURRY_ID_BANNER)]
	[InlineData("banner 728x90", "", false, true, "InMobi banner shown")]
	[InlineData("banner 320x50", "", false, false, "No banner is shown")]
	[InlineData("banner 320x50", "inmobi|flurry", true, true, "InMobi banner shown")]
	[InlineData("interstitial", "", true, true, "Flurry displayAd " + MyGameConstants.FLURRY_ID_INTERSTITIAL)]
	[InlineData("interstitial", "", false, true, "InMobi showInterstitial")]
	[InlineData("interstitial", "", false, false, "No interstitial is shown")]
	[InlineData("interstitial", "inmobi|flurry", true, true, "InMobi showInterstitial")]
	public void AdsShowThroughTheFirstNetworkThatHasAds(string command, string order, bool flurryHasAds, bool inmobiHasAds, string shown)
	{
		File.WriteAllText(Path.Combine(site, "get_ad_network.php"), order);
		FlurryAds.hasAds = flurryHasAds;
		InMobiAndroid.hasAds = inmobiHasAds;
		Start();
		// Exactly one shown-ad line must appear. With Flurry empty and InMobi filled, for example,
		// the request passes Flurry and shows through InMobi.
		string[] results = Run(command).Split('\n').Where(l => l.Contains("displayAd") || l.Contains(" shown") || l.Contains("showInterstitial")).ToArray();
		Assert.Single(results);
		Assert.Contains(shown, results[0]);
	}

	[Fact]
	public void DestroyBannerGoesThroughTheNetworkThatShowedIt()
	{
		// Flurry has no fill, so the banner is InMobi's and the destroy must go there too.
		InMobiAndroid.hasAds = true;
		Start();
		Run("banner 320x50");
		Assert.Contains("InMobi destroyBanner", Run("destroybanner"));
	}

	[Fact]
	public void VideoPlayedToItsEndAddsCoinsUpToTheDailyLimit()
	{
		FlurryAds.hasAds = true;
		Start();
		// Makes one try more than the daily maximum: with a maximum of 3, four tries pay three
		// rewards.
		for (int i = 0; i <= MyGameConstants.MAX_VIDEO_PLAY_PER_DAY; i++)
		{
			Run("video");
			Run("videoend");
		}
		int coins = MyGameConstants.COIN_FIRST_TIME + MyGameConstants.MAX_VIDEO_PLAY_PER_DAY * MyGameConstants.COIN_WATCH_VIDEO;
		Assert.Equal(coins, MyPlayerPrefsManager.loadCoin());

		MyPlayerPrefsManager.saveVideoDate("2000-01-01");
		Run("video");
		Run("videoend");
		Assert.Equal(coins + MyGameConstants.COIN_WATCH_VIDEO, MyPlayerPrefsManager.loadCoin());
	}

	[Fact]
	public void NoVideoGivesNoCoins()
	{
		Start();
		Assert.Contains("No video available", Run("video"));
		Assert.Equal(MyGameConstants.COIN_FIRST_TIME, MyPlayerPrefsManager.loadCoin());
	}

	[Fact]
	public void InAppAdScreenListsTheServersAppsAndOpensThem()
	{
		// Two apps of four fields each: name, description, icon file and link. The <br> comes back
		// as a line break.
		File.WriteAllText(Path.Combine(site, "local_ad.php"), "A|one<br>two|a.png|http://a.example/|B|b|b.png|http://b.example/");
		byte[] png = new byte[24];
		// The size is read as big-endian ints at bytes 16 and 20, so setting bytes 19 and 23 to 64
		// gives a 64 by 64 icon.
		png[19] = png[23] = 64;
		Directory.CreateDirectory(Path.Combine(site, "local_icons"));
		File.WriteAllBytes(Path.Combine(site, "local_icons", "a.png"), png);
		Start();
		// Show, back and show again: the grid must still hold two rows after the second visit.
		Run("show InAppAdScreen");
		Run("click UI Root/Camera/InAppAdScreen/BackButton");
		Run("show InAppAdScreen");

		Transform grid = Find("InAppAdScreen/Scrollview/Grid").transform;
		Assert.Equal(2, grid.childCount);
		GameObject button = grid.GetChild(0).gameObject;
		Assert.Equal(new[] { "1", "A", "one\ntwo" }, button.GetComponentsInChildren<UILabel>().Select(l => l.text));
		Assert.Equal(64, button.GetComponentInChildren<UITexture>().mainTexture.width);
		Assert.Contains("OpenURL http://a.example/", Run("click UI Root/Camera/InAppAdScreen/Scrollview/Grid/7000"));

		Run("click UI Root/Camera/InAppAdScreen/BackButton");
		Assert.True(Find("MainScreen").activeSelf);
		Assert.False(Find("InAppAdScreen").activeSelf);
	}

	[Fact]
	public void InAppAdScreenAsksToCheckTheNetworkOnAnErrorOrNoNetwork()
	{
		Start();
		// There is no local_ad.php yet, so the screen asks to check the connection instead of
		// showing Loading.
		Run("show InAppAdScreen");
		Assert.True(Find("InAppAdScreen/lbl_verifyInternet").activeSelf);
		Assert.False(Find("InAppAdScreen/lbl_loading").activeSelf);

		File.WriteAllText(Path.Combine(site, "local_ad.php"), "A|a|a.png|http://a.example/");
		// resume sends OnApplicationPause(false), after which the screen loads again and now finds
		// one app.
		Run("resume");
		Assert.Equal(1, Find("InAppAdScreen/Scrollview/Grid").transform.childCount);
		Assert.False(Find("InAppAdScreen/lbl_verifyInternet").activeSelf);

		Application.internetReachability = NetworkReachability.NotReachable;
		Run("resume");
		Assert.Equal(0, Find("InAppAdScreen/Scrollview/Grid").transform.childCount);
		Assert.True(Find("InAppAdScreen/lbl_verifyInternet").activeSelf);
	}

	[Theory]
	[InlineData(MyHintEnum.HINT_SOLVE_QUESTION, 0)]
	[InlineData(MyHintEnum.HINT_SHOW_LETTER, 1)]
	[InlineData(MyHintEnum.HINT_REMOVE_LETTER, 2)]
	public void HintDialogShowsTheIconOfItsType(MyHintEnum type, int icon)
	{
		Start();
		Run("hint " + type + " Title|Message");
		UISprite[] icons = Find("HintDialogBox").GetComponentsInChildren<UISprite>();
		// Only the icon at the given index is enabled: for HINT_SHOW_LETTER the icons read false,
		// true, false.
		Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == icon), icons.Select(s => s.enabled));
		Assert.Equal(new[] { "Title", "Message" }, Find("HintDialogBox").GetComponentsInChildren<UILabel>().Select(l => l.text));
	}

	[Theory]
	[InlineData("OkButton", "Hint answer True")]
	[InlineData("CancelButton", "Hint answer False")]
	public void HintDialogAnswersOnceAndGoesBack(string name, string answer)
	{
		Start();
		Run("hint HINT_SHOW_LETTER Title|Message");
		GameObject button = Find("HintDialogBox/" + name);
		Assert.Contains(answer, Run("click UI Root/Camera/HintDialogBox/" + name));
		Assert.True(Find("MainScreen").activeSelf);
		Assert.False(Find("HintDialogBox").activeSelf);

		// Calling the answered dialog's old listener again must not answer, so over two dialogs
		// the answer is printed twice.
		UIEventListener.Get(button).onClick(button);
		Run("hint HINT_SHOW_LETTER Title|Message");
		Run("click UI Root/Camera/HintDialogBox/" + name);
		Assert.Equal(2, output.ToString().Split(answer).Length - 1);
	}

	[Fact]
	public void CategoryNames()
	{
		Assert.Equal("Category2", MyGameConstants.GetCategoryName(2));
		Assert.Equal("No category", MyGameConstants.GetCategoryName(4));
	}
}
