/*
 * Adapts an AdMob rewarded video to the AdNetwork interface through a private CAAdmob instance,
 * requesting a fresh video after each show attempt.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;


internal class CAAdmobRewardedVideo : AdNetwork
{
	private CAAdmob admob = new CAAdmob();

	public override void initialize(string gameObjectName, string uniqueDeviceID)
	{
		try
		{
			admob.initRewardedBasedVideo();
			admob.RequestRewardBasedVideo(appKey);	

		}
		catch(Exception e)
		{
			CALogManager.Instance.LogError ("ADMOB Exception: "+e.Message + " "+e.StackTrace);
		}
	}

	public override bool showAd(int sceneID = (int)SceneTypes.DEFAULT)
	{
		bool isShowed = admob.ShowRewardBasedVideo();
		// Runs whether or not the show succeeded, so the next call has a video loading.
		admob.RequestRewardBasedVideo(appKey);
		return isShowed;
	}

	public override void requestAd()
	{
		admob.RequestRewardBasedVideo(appKey);	
	}

	public override bool IsAdAvailable(int sceneID)
	{
		return admob.IsRewardedVideoLoaded();
	}
}
