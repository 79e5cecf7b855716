/*
 * Drives the main menu. It reports menu entry to GameAnalytics, shows ads on mobile unless
 * RemoveAds is set, and routes button presses to purchases, store pages and scene loading.
 * PlayButton starts an async load of the GamePlay scene, and FixedUpdate copies the load progress
 * into the loading slider until the scene switches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

using GameAnalyticsSDK;

public class MainMenu : MonoBehaviour
{
    public Transform LoadingDailog;
    [HideInInspector]
    public AsyncOperation asyncLevelLoad;
    public AudioClip startBtnSound;
    private AudioSource myAudio;
    public Slider loadingSlider;

    // Use this for initialization
    void Start()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Main Menu");
        myAudio = GetComponent<AudioSource>();
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ConsoliAds.Instance.LogScreen("Main Menu");
            // A value of 0, which is also the default for a missing key, means ads are still on.
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                // Play Interstitial on Main Menu
                ConsoliAds.Instance.ShowInterstitial(0);

                // Show ConsoliAds Banner Ad on Top
                ConsoliAds.Instance.ShowBanner(0);
            }
        }
        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }


    private void FixedUpdate()
    {
        try
        {
            if (asyncLevelLoad != null)
            {
                // Clamp01 keeps the slider value within 0 to 1; the catch only logs, so a missing
                // slider repeats the log on every physics step without stopping the menu.
                loadingSlider.value = Mathf.Clamp01(asyncLevelLoad.progress);
            }
        }
        catch (System.NullReferenceException)
        {
            Debug.Log("Async not loaded!");
        }
        
    }

    void PlayButtonSound()
    {
        myAudio.Play();
    }
    public void PlayButton()
    {
        // The start sound plays as a one-shot, leaving the AudioSource's own clip free for the
        // other buttons.
        myAudio.PlayOneShot(startBtnSound);
        LoadingDailog.gameObject.SetActive(true);
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                // Hides the banner that Start showed, under the same platform and RemoveAds
                // conditions.
                ConsoliAds.Instance.HideBanner();
            }
        }
        StartCoroutine(Loading("GamePlay"));
    }
    public void RestoreButton()
    {
        PlayButtonSound();
        GSF_InAppController.Instance.RestorePurchases();
    }
    public void RemoveAdsButton()
    {
        PlayButtonSound();
        // Buys in-app product index 0.
        GSF_InAppController.Instance.BuyInAppProduct(0);
    }
    public void MoreGamesButton()
    {
        PlayButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void RateUsButton()
    {
        PlayButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.miami.mafia.gangster.rivals.theft");
    }
    /// <summary>
    /// Yielding the operation suspends the coroutine until loading finishes, and the scene
    /// activates on its own because activation is not held back.
    /// </summary>
    IEnumerator Loading(string LevelName)
    {
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
        yield return asyncLevelLoad;
    }
}
