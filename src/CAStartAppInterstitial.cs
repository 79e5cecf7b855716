/*
 * A StartApp interstitial that logs on initialize and reports every show as failed.
 */
using UnityEngine;

internal class CAStartAppInterstitial : AdNetwork 
{
	public override void initialize (string gameObjectName, string uniqueDeviceID)
	{
		Debug.Log("ADNETWORK: INITIALIZE StartAppInterstitial");
	}

	public override bool showAd(int sceneID = (int)SceneTypes.DEFAULT) 
	{
		return false;
	}
}
