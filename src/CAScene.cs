/*
 * Serializable per-scene ad settings: each CAScene groups the banner, interstitial-or-video,
 * rewarded-video and native ad options for one scene type so they can be edited and stored as
 * plain data.
 */
using System;
using UnityEngine;
[Serializable]
public class CABannerSettings 
{
	public AdNetworkTypeBanner adType;
	public bool enabled;
	public GoogleMobileAds.Api.AdPosition position;
	public AdmobBannerSize size;
	public CABannerSettings()
	{
		
		// Defaults to no network and a smart banner until configured.
		adType = AdNetworkTypeBanner.EMPTY;
		size = AdmobBannerSize.SmartBanner;
	}
}

[Serializable]
public class CAInterstitialAndVideoSettings 
{
	/// <summary>
	/// Reading IsFirst consumes it: the first read returns true and every later read returns false,
	/// so only one caller sees the first-time state.
	/// </summary>
	public bool IsFirst
	{
		get
		{
			bool result = isFirst;
			isFirst = false;
			return result;
		}
	}
	private bool isFirst = true;
	public bool skipFirst;
	public AdNetworkTypeInterstitialAndVideo failOver = AdNetworkTypeInterstitialAndVideo.EMPTY;
	public AdNetworkTypeInterstitialAndVideo[] networkList;
	/// <summary>
	/// Private, so Unity leaves it out of serialized data.
	/// </summary>
	private int count;
	public int Count
	{
		get
		{
			return count;
		}
		set
		{
			count = value;
		}
	}
}

[Serializable]
public class CARewardedVideoSettings 
{
	/// <summary>
	/// Same one-shot read as in CAInterstitialAndVideoSettings.
	/// </summary>
	public bool IsFirst
	{
		get
		{
			bool result = isFirst;
			isFirst = false;
			return result;
		}
	}
	private bool isFirst = true;
	public bool skipFirst;
	public AdNetworkTypeRewardedVideo failOver  = AdNetworkTypeRewardedVideo.EMPTY;
	public AdNetworkTypeRewardedVideo[] networkList;
	private int count;
	public int Count
	{
		get
		{
			return count;
		}
		set
		{
			count = value;
		}
	}
}

[Serializable]
public class CANativeAdSettings 
{

	public NativeAds adType = NativeAds.ADMOBNATIVEAD;
	public bool enabled;
	public GoogleMobileAds.Api.AdPosition position;

	public int width;
	public int height;
}

[Serializable]
public class CAScene
{
	public SceneTypes sceneType;
	public CAInterstitialAndVideoSettings interstitialAndVideo;
	public CARewardedVideoSettings rewardedVideo;
	public CANativeAdSettings native;
	public CABannerSettings banner;
}
