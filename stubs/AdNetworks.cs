// Stand-ins for the ad SDK parts that the adapters in src/ derive from or call, not the ad
// networks: ConsoliAds' AdNetwork base, its enums and log, Google Mobile Ads' AdPosition, and the
// AdMob, AppLovin and RevMob networks. A request, create or preload makes one ad ready, a show
// uses it up and answers whether one was shown, an availability check answers whether one is ready.
using UnityEngine;

public enum SceneTypes
{
	DEFAULT
}

public enum AdNetworkTypeBanner
{
	EMPTY
}

public enum AdNetworkTypeInterstitialAndVideo
{
	EMPTY
}

public enum AdNetworkTypeRewardedVideo
{
	EMPTY
}

public enum AdmobBannerSize
{
	SmartBanner
}

public enum NativeAds
{
	ADMOBNATIVEAD
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
	}
}

public abstract class AdNetwork
{
	public string appKey, appIds;
	public abstract void initialize(string gameObjectName, string uniqueDeviceID);
	public abstract bool showAd(int sceneID = (int)SceneTypes.DEFAULT);

	public virtual void requestAd()
	{
	}

	public virtual bool IsAdAvailable(int sceneID) => false;
}

public class CALogManager
{
	public static CALogManager Instance { get; } = new CALogManager();
	public void LogError(string message) => Debug.LogError(message);
}

public class CAAdmob
{
	bool loaded;

	public void initRewardedBasedVideo()
	{
	}

	public void RequestRewardBasedVideo(string adUnitId) => loaded = true;
	public bool IsRewardedVideoLoaded() => loaded;

	public bool ShowRewardBasedVideo()
	{
		bool shown = loaded;
		loaded = false;
		return shown;
	}
}

public static class AppLovin
{
	static bool interstitial, rewarded;
	public static void PreloadInterstitial() => interstitial = true;
	public static bool HasPreloadedInterstitial() => interstitial;
	public static void ShowInterstitial() => interstitial = false;
	public static void LoadRewardedInterstitial() => rewarded = true;
	public static bool IsIncentInterstitialReady() => rewarded;
	public static void ShowRewardedInterstitial() => rewarded = false;
}

public class CARevmobAdManager
{
	bool fullScreen;
	public static CARevmobAdManager Instance { get; } = new CARevmobAdManager();

	public void initialize(string appIds, string gameObjectName)
	{
	}

	public void createFullScreen() => fullScreen = true;
	public bool IsFullScreenAvailable() => fullScreen;

	public bool showFullScreen()
	{
		bool shown = fullScreen;
		fullScreen = false;
		return shown;
	}
}
