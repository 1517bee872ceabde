// The start: does the engine's part and no more. It builds the game's scene, runs frames,
// and turns each line of standard input into what a touch or the game's screens would do.
using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Keeps no state between commands: Run looks up GameManager, AdManager and the screens by name
/// every time, so commands still work after the scene is cleared and built again.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Running frames right after building lets every script's Start, and the coroutines it
		// begins, run or reach a wait before the first command is read.
		BuildScene();
		RunFrames();
		string line;
		while ((line = Console.ReadLine()) != null && line != "quit")
		{
			Run(line);
			// Frames run after every command too, so whatever the command started, such as a
			// download, can finish before the next line is read.
			RunFrames();
		}
	}

	public static void BuildScene()
	{
		// Screens live under UI Root/Camera, and show, hint and the tests find them by that path,
		// so these names must not change.
		GameObject camera = Child(new GameObject("UI Root"), "Camera");

		MyScreensLoader screensLoader = new GameObject("GameManager").AddComponent<MyScreensLoader>();
		screensLoader.gameObject.AddComponent<MyGameManager>();
		screensLoader.StartScreen = Child(camera, "MainScreen");
		// StartInterface shows it through ShowScreen, which sets each pushed screen active.
		screensLoader.StartScreen.SetActive(false);

		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		// PlaySoundClick fetches the AudioSource on its own object, so the two components must
		// share one.
		sound.AddComponent<MySoundManager>().ClickSound = new AudioClip { name = "click" };

		GameObject ads = new GameObject("AdManager");
		MyAdNetworkSelectManager networks = ads.AddComponent<MyAdNetworkSelectManager>();
		MyFlurryManager flurry = networks.FlurryManager = ads.AddComponent<MyFlurryManager>();
		networks.InmobiManagerBanner = ads.AddComponent<MyInmobiManagerBanner>();
		networks.InmobiManagerInterstitial = ads.AddComponent<MyInmobiManagerInterstitial>();
		MyVideoAdManager video = flurry.VideoAdManager = ads.AddComponent<MyVideoAdManager>();
		video.FlurryManager = flurry;
		// Every network holds the one selector, and the selector's _TryAnother methods continue
		// from the positions it stores.
		flurry.AdNetworkSelectManager = networks.InmobiManagerBanner.AdNetworkSelectManager = networks.InmobiManagerInterstitial.AdNetworkSelectManager = networks;

		GameObject inAppAdScreen = Child(camera, "InAppAdScreen");
		// It is deactivated before its script is added, so that script's Awake and Start wait
		// until the screen is first shown.
		inAppAdScreen.SetActive(false);
		MyInAppAdManager inAppAds = inAppAdScreen.AddComponent<MyInAppAdManager>();
		inAppAds.lbl_verifyInternet = Label(inAppAdScreen, "lbl_verifyInternet", "Please check your internet connection");
		inAppAds.lbl_loading = Label(inAppAdScreen, "lbl_loading", "Loading");
		inAppAds.BackButton = Child(inAppAdScreen, "BackButton");
		GameObject scrollview = Child(inAppAdScreen, "Scrollview");
		scrollview.AddComponent<UIScrollBar>();
		Child(scrollview, "Grid").AddComponent<UIGrid>();
		inAppAds.LblAdOrder_Prefab = new GameObject("LblAdOrder");
		// The row is taken out of the scene before anything is added to it. Off the scene it
		// counts as inactive, so the row's scripts get no Awake or Start, and Find never reaches
		// it.
		Engine.Remove(inAppAds.LblAdOrder_Prefab);
		inAppAds.LblAdOrder_Prefab.AddComponent<MyInAppAdButtonManager>();
		// The in-app ad test reads the labels back in this order: Order, Name, Description.
		Label(inAppAds.LblAdOrder_Prefab, "Order", "");
		Label(inAppAds.LblAdOrder_Prefab, "Name", "");
		Label(inAppAds.LblAdOrder_Prefab, "Description", "");
		Child(inAppAds.LblAdOrder_Prefab, "Icon").AddComponent<UITexture>();

		GameObject hintDialogBox = Child(camera, "HintDialogBox");
		hintDialogBox.SetActive(false);
		MyHintDialogBoxManager hints = hintDialogBox.AddComponent<MyHintDialogBoxManager>();
		// The icons are added in this order, and the hint test matches that order to solve, show
		// letter and remove letter.
		hints.SolveHintIcon = Child(hintDialogBox, "SolveHintIcon").AddComponent<UISprite>();
		hints.ShowLetterHintIcon = Child(hintDialogBox, "ShowLetterHintIcon").AddComponent<UISprite>();
		hints.RemoveLetterHintIcon = Child(hintDialogBox, "RemoveLetterHintIcon").AddComponent<UISprite>();
		hints.UILabelTitle = Label(hintDialogBox, "Title", "").GetComponent<UILabel>();
		hints.UILabelMessage = Label(hintDialogBox, "Message", "").GetComponent<UILabel>();
		hints.OkButton = Child(hintDialogBox, "OkButton");
		hints.CancelButton = Child(hintDialogBox, "CancelButton");
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	private static GameObject Label(GameObject parent, string name, string text)
	{
		GameObject label = Child(parent, name);
		label.AddComponent<UILabel>().text = text;
		return label;
	}

	// Frames until no coroutine waits, for ten seconds at the most.
	public static void RunFrames()
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		// A do loop runs at least one frame, so pending Starts happen even when no coroutine
		// waits. The ten second cap keeps a download that never ends from hanging the loop.
		do
		{
			Engine.RunFrame();
			Thread.Sleep(10);
		} while (Engine.Busy && DateTime.Now < end);
	}

	public static void Run(string line)
	{
		// The line is split at the first space only, so in "click UI Root/Camera/X" the whole
		// path, spaces included, is the argument.
		string[] words = line.Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		MyScreensLoader screensLoader = GameObject.Find("GameManager").GetComponent<MyScreensLoader>();
		GameObject ads = GameObject.Find("AdManager");
		switch (words[0])
		{
			case "show": screensLoader.ShowScreen(GameObject.Find("UI Root/Camera/" + argument)); break;
			case "click": GameObject.Find(argument).SendMessage("OnClick"); break;
			case "hint":
				// For "hint HINT_SHOW_LETTER Title|Message", the type is the text before the first
				// space. The rest splits at | into the title (first part) and the message (last
				// part), and with no | both get the same text.
				string[] texts = argument.Substring(argument.IndexOf(' ') + 1).Split('|');
				MyHintDialogBoxManager dialog = GameObject.Find("UI Root/Camera/HintDialogBox").GetComponent<MyHintDialogBoxManager>();
				dialog.HintType = Enum.Parse<MyHintEnum>(argument.Split(' ')[0]);
				dialog.TitleText = texts[0];
				dialog.MessageText = texts[texts.Length - 1];
				dialog.dialogBoxDelegate = response => Console.WriteLine("Hint answer " + response);
				screensLoader.ShowScreen(dialog.gameObject);
				break;
			case "banner":
				ads.GetComponent<MyAdNetworkSelectManager>().ShowBanner(argument == "320x50" ? MyBannerSizeEnum.Banner_320x50 : argument == "728x90" ? MyBannerSizeEnum.Banner_728x90 : MyBannerSizeEnum.Empty);
				break;
			case "destroybanner": ads.GetComponent<MyAdNetworkSelectManager>().DestroyBanner(); break;
			case "interstitial": ads.GetComponent<MyAdNetworkSelectManager>().ShowInterstitial(); break;
			case "video": ads.GetComponent<MyVideoAdManager>().PlayVideo(); break;
			case "videoend": Prime31.FlurryAds.playToEnd(MyGameConstants.FLURRY_ID_VIDEO); break;
			case "pause": Engine.Broadcast("OnApplicationPause", true); break;
			case "resume": Engine.Broadcast("OnApplicationPause", false); break;
			case "screen": Print(GameObject.Find("UI Root"), ""); break;
			default: Console.WriteLine(line + ": not a command"); break;
		}
	}

	// The stand-in for a renderer: each active object with what it shows.
	private static void Print(GameObject go, string indent)
	{
		if (!go.activeSelf) return;
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UITexture texture = go.GetComponent<UITexture>();
		Console.WriteLine(indent + go.name
			+ (label != null ? " \"" + label.text + "\"" : "")
			+ (sprite != null ? (sprite.enabled ? " [sprite on]" : " [sprite off]") : "")
			+ (texture != null && texture.mainTexture != null ? " [texture " + texture.mainTexture.width + "x" + texture.mainTexture.height + "]" : ""));
		for (int i = 0; i < go.transform.childCount; i++)
			Print(go.transform.GetChild(i).gameObject, indent + "  ");
	}
}
