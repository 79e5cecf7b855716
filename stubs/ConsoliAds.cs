// Stand-in for the ConsoliAds ad mediation SDK, not the ad service: each call prints what it was
// asked, and a rewarded video reports completion one second of game time after it is shown.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
	static ConsoliAds instance;
	public static event Action onRewardedVideoAdCompletedEvent;

	/// <summary>Made in the loaded scene when first asked for.</summary>
	public static ConsoliAds Instance => instance ? instance : instance = new GameObject("ConsoliAds").AddComponent<ConsoliAds>();

	public void LogScreen(string screenName) => Debug.Log("ConsoliAds: LogScreen " + screenName);
	public void ShowInterstitial(int sceneIndex) => Debug.Log("ConsoliAds: ShowInterstitial " + sceneIndex);
	public void ShowBanner(int sceneIndex) => Debug.Log("ConsoliAds: ShowBanner " + sceneIndex);
	public void HideBanner() => Debug.Log("ConsoliAds: HideBanner");
	public void HideNativeAd() => Debug.Log("ConsoliAds: HideNativeAd");

	public void ShowRewardedVideo(int sceneIndex)
	{
		Debug.Log("ConsoliAds: ShowRewardedVideo " + sceneIndex);
		Invoke("RewardedVideoCompleted", 1);
	}

	void RewardedVideoCompleted()
	{
		Debug.Log("ConsoliAds: rewarded video completed");
		onRewardedVideoAdCompletedEvent?.Invoke();
	}
}
