/*
 * Adapts AppLovin interstitials and rewarded videos to the AdNetwork interface through the static
 * AppLovin API; neither class needs setup, and a show that finds nothing ready starts a load and
 * reports false.
 */
using UnityEngine;

#region AppLovinCrossPlatform Ad Implementation
internal class CAApplovinInterstitial : AdNetwork
{
	public override void initialize(string gameObjectName, string uniqueDeviceID)
	{
	}

	public override bool showAd(int sceneID = (int)SceneTypes.DEFAULT)
	{
		if (AppLovin.HasPreloadedInterstitial ()) 
		{
			AppLovin.ShowInterstitial ();
			return true;
		}
		else
		{
			// A miss starts a preload so that a later call can succeed.
			AppLovin.PreloadInterstitial ();
			return false;
		}
	}
	public override void requestAd()
	{
		AppLovin.PreloadInterstitial ();
	}
	public override bool IsAdAvailable(int sceneID)
	{
		return AppLovin.HasPreloadedInterstitial ();
	}
}

internal class CAApplovinRewardedVideo : AdNetwork
{
	public override void initialize(string gameObjectName, string uniqueDeviceID)
	{
	}

	public override bool showAd(int sceneID = (int)SceneTypes.DEFAULT)
	{
		if (AppLovin.IsIncentInterstitialReady ()) 
		{
			AppLovin.ShowRewardedInterstitial ();
			return true;
		}
		else
		{
			Debug.Log ("APPLOVIN: NO REWARDED VIDEO");
			// Same pattern as the interstitial: load now, report false, and let a later call show
			// it.
			AppLovin.LoadRewardedInterstitial ();
			return false;
		}
	}
	public override void requestAd()
	{
		AppLovin.LoadRewardedInterstitial ();
	}
	public override bool IsAdAvailable(int sceneID)
	{
		return AppLovin.IsIncentInterstitialReady ();
	}
}
#endregion
