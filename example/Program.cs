using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does Unity's part. It registers the scenes, loads the splash and reads commands until
/// the end of input; with "ads" it does the ad mediation's part for the ad adapters instead.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "ads")
		{
			Ads();
			return;
		}
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
			Commands.Do(line);
	}

	/// <summary>Creates, initializes, asks, shows, requests and shows each adapter, then reads a scene setting's IsFirst twice.</summary>
	public static void Ads()
	{
		AdNetwork[] ads = { new CAAdmobRewardedVideo(), new CAApplovinInterstitial(), new CAApplovinRewardedVideo(), new CARevmobFullScreen(), new CAStartAppInterstitial() };
		foreach (AdNetwork ad in ads)
		{
			ad.initialize("ConsoliAds", "device");
			bool available = ad.IsAdAvailable((int)SceneTypes.DEFAULT), shown = ad.showAd();
			ad.requestAd();
			Console.WriteLine(ad.GetType().Name + ": available " + available + ", shown " + shown + "; after a request, shown " + ad.showAd());
		}
		CAScene scene = new CAScene { interstitialAndVideo = new CAInterstitialAndVideoSettings() };
		Console.WriteLine("IsFirst " + scene.interstitialAndVideo.IsFirst + ", then " + scene.interstitialAndVideo.IsFirst);
	}
}
