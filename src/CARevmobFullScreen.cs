/*
 * Adapts Revmob full-screen ads to the AdNetwork interface through the shared CARevmobAdManager
 * singleton; initialize sets up the manager and creates the first ad.
 */
using UnityEngine;

internal class CARevmobFullScreen : AdNetwork{
	public override void initialize(string gameObjectName, string uniqueDeviceID)
	{
		CARevmobAdManager.Instance.initialize(appIds, gameObjectName);
		CARevmobAdManager.Instance.createFullScreen ();
	}
	public override bool showAd(int sceneID = (int)SceneTypes.DEFAULT)
	{
		bool isShowed = CARevmobAdManager.Instance.showFullScreen ();
		// Created even after a failed show, so one is always pending.
		CARevmobAdManager.Instance.createFullScreen ();

		return isShowed;
	}
	public override void requestAd()
	{
		CARevmobAdManager.Instance.createFullScreen ();
	}
	public override bool IsAdAvailable(int sceneID)
	{
		return CARevmobAdManager.Instance.IsFullScreenAvailable ();
	}

}
