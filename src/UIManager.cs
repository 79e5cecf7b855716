/*
 * Runs the gameplay HUD and its dialogs: pause, win and lose, story cutscenes, help, installment
 * payments, rewarded-video offers, inventory and the cash store. All player progress is kept in
 * PlayerPrefs keys such as Cash, the ammo counts, WeaponLockedN, the upgrade levels,
 * PaidInstallment and ReminderAnimCount. The purchase methods read and write these keys, and
 * Update reads them again every frame to refresh the texts, the weapon buttons and the level-7
 * minimap icon. Dialogs pause play through Time.timeScale, so follow-up calls that must fire while
 * paused go through InvokeRealtime instead of Invoke. Start reads the player and camera from
 * GameManager1.instance, so that instance must already exist.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;


public class UIManager : MonoBehaviour
{
   
    /// <summary>
    /// Set in Start from GameManager1's player character; BuyWeapon and WeaponUpgrade index its
    /// weapons array with the same 0–2 weapon indices used in the PlayerPrefs keys.
    /// </summary>
    PlayerShootingControls player;
   
	public GameObject missionStatementDialog;
	[HideInInspector]
	public GameObject nextBtn;
	public Transform moreTimeDailog,moreHealthDailog, helpDailog, storyDailog, pauseDailog, LoadingDailog, gameWinDailog, gameLoseDailog, inventoryDailog, cashStoreDialog,installmentDialog;
	public Text missionText;
	public AudioClip gameWin, gameLose, buyUpgrade, notEnoughMoney,instructionSound;

	[HideInInspector]
	public AudioSource myAudio;
	public AudioSource[] stopAudios;
	public GameObject missileBtn,machineGunBtn;
	/// <summary>
	/// Every AvailableCashText shows the same Cash value; inventoryAmmoText needs at least three
	/// entries: 0 rifle, 1 missile, 2 machine gun.
	/// </summary>
	public Text[] AvailableCashText, inventoryAmmoText;
	public GameObject noCashText, animInitialStory, animReminderStory;
	/// <summary>
	/// lockedSprite[0] belongs to the missile and [1] to the machine gun. Each WeaponUpgradeLevel
	/// entry needs at least three children used as level pips. HealthUpgradeLevel needs as many
	/// entries as the highest HealthLevel, which UpgradeHealth caps at 3.
	/// </summary>
	public GameObject[] lockedSprite, animPickDropPoint, WeaponUpgradeLevel, HealthUpgradeLevel;
	/// <summary>
	/// CloseStoryDialog steps through indices 0 to 3 of both arrays, so each needs at least four
	/// entries, with index 0 visible when the dialog opens.
	/// </summary>
	public Transform[] initialStoryText, initialStorySprites;
	/// <summary>
	/// animNum holds the running pick/drop animation so the delayed disableFriend and
	/// DisablePickDropAnim calls act on the same point; storyCount counts story pages advanced.
	/// </summary>
	int animNum, storyCount;
	[HideInInspector]
	public AsyncOperation asyncLevelLoad;

	public Slider loadingSlider;
	public GameObject friendInCar;
    public Text remainingInstallmentTxt;
    int remainingInstallments = 5;
    /// <summary>
    /// Set by HelpOk and consumed once by Update, which opens the installment dialog on the next
    /// frame while time stays paused.
    /// </summary>
    bool checkInstallmentsNow;

    void Start ()
	{
        
        myAudio = GetComponent<AudioSource>();
		player = GameManager1.instance.playerChar.GetComponent<PlayerShootingControls>();

		// The pips are only switched on from the saved levels and never switched off here.
		SetWeaponLevels ();
		SetHealthLevels ();

		// GameOverUI moves this counter 0→1→2→0 on each win. When a scene starts with the value 2,
		// the reminder cutscene plays instead of the initial story and the counter resets to 0.
		if (PlayerPrefs.GetInt ("ReminderAnimCount") == 2) {
			PlayReminderAnim ();
			PlayerPrefs.SetInt ("ReminderAnimCount", 0);
		}
		else
			InitialAnimStory ();


		// On the first run the rifle is flagged as owned and given 50 rounds, so index 0 always
		// takes the ammo path, and the starting cash is given.
		if (PlayerPrefs.GetInt ("WeaponLocked0") == 0) {
			PlayerPrefs.SetInt ("WeaponLocked0", 1);
			PlayerPrefs.SetInt ("RiffleAmmo",50);
			PlayerPrefs.SetInt ("Cash", 2000000);
		}
	}

	void Update ()
	{
		ShowWeaponsButtons ();
		UpdateInventoryInfo ();
		// A NullReferenceException thrown while updating the slider is logged instead of aborting
		// the rest of Update.
		try {
			if(asyncLevelLoad!=null)
			{
				loadingSlider.value = Mathf.Clamp01(asyncLevelLoad.progress);
			}
		} catch (System.NullReferenceException) {
			Debug.Log ("Async not loaded!");
		}

        // Cleared before the dialog opens, so it opens once per HelpOk request.
        if (checkInstallmentsNow)
        {
            checkInstallmentsNow = false;
            
            installmentDialog.gameObject.SetActive(true);
        }

        // Rebuilt every frame from PaidInstallment; with 2 paid it reads "3 Remaining Installments
        // of $300,000 each."
        remainingInstallmentTxt.text = (5-PlayerPrefs.GetInt("PaidInstallment")).ToString()+ " Remaining Installments of $300,000 each.";

        // Once all five installments are paid, Level7Locked is written as 1 every frame and the
        // seventh level spot (child index 6) turns green; otherwise it shows red. LevelSpots must
        // have at least seven children.
        if (PlayerPrefs.GetInt("PaidInstallment") == 5)
        {
            PlayerPrefs.SetInt("Level7Locked", 1);
            GameManager1.instance.LevelSpots.GetChild(6).gameObject.GetComponent<bl_MiniMapItem>().IconColor = new Color32(0, 210, 19, 230);
        }
        else
        {
            GameManager1.instance.LevelSpots.GetChild(6).gameObject.GetComponent<bl_MiniMapItem>().IconColor = new Color32(255, 0, 0, 230);
        }
	}


	public void PlayButtonSound ()
	{
		myAudio.Play ();
	}

	public void OnPause ()
	{
		PlayButtonSound ();
		// A time scale of 0 freezes scaled time; the interstitial is shown only while RemoveAds is
		// 0.
		Time.timeScale = 0;
		pauseDailog.gameObject.SetActive (true);
			if(PlayerPrefs.GetInt("RemoveAds") == 0)
				ConsoliAds.Instance.ShowInterstitial(1);
	}

	public void OnResume ()
	{
		PlayButtonSound ();
		Time.timeScale = 1;
		pauseDailog.gameObject.SetActive (false);
	}

	public void ResumeAfterGameWin ()
	{
		PlayButtonSound ();
		Time.timeScale = 1;
        gameWinDailog.gameObject.SetActive(false);

        // Shows the level spots again after the win dialog closes.
        GameManager1.instance.LevelSpots.gameObject.SetActive(true);
    }

	public void OnRestart ()
	{
		PlayButtonSound ();
		Time.timeScale = 1;
		pauseDailog.gameObject.SetActive (false);
		// The loading dialog is shown before the load starts, so the slider Update drives is
		// visible during it.
		LoadingDailog.gameObject.SetActive (true);
		StartCoroutine (Loading ("GamePlay"));
	}

	public void MainMenu ()
	{
		PlayButtonSound ();
		Time.timeScale = 1;
		pauseDailog.gameObject.SetActive (false);
		LoadingDailog.gameObject.SetActive (true);
		StartCoroutine (Loading ("MainMenu"));
	}

	void DisableCanvas ()
	{
		// Switches off every object in GameManager1's disableCanvas list; the cutscenes use this
		// to hide the HUD.
		for (int i = 0; i < GameManager1.instance.disableCanvas.Length; i++) {
			GameManager1.instance.disableCanvas [i].SetActive (false);
		}
	}

	void EnableCanvas ()
	{
		for (int i = 0; i < GameManager1.instance.disableCanvas.Length; i++) {
			GameManager1.instance.disableCanvas [i].SetActive (true);
		}
	}


	void PlayReminderAnim ()
	{
		// Plays unless both the initial story animation and the story dialog are active; if only
		// one of them is active, it still plays.
		if (!animInitialStory.activeInHierarchy || !storyDailog.gameObject.activeInHierarchy) {
			DisableCanvas ();
			// The main camera's Camera component stays off while the animation object is active
			// and is switched back on by the call invoked 16 seconds later. Invoke runs on scaled
			// time, so a pause delays it.
			GameManager1.instance.mainCam.GetComponent<Camera> ().enabled = false;
			GameManager1.instance.mainCam.GetComponent<vThirdPersonCamera> ().useCamMovement = true;
			animReminderStory.SetActive (true);
			Invoke ("DisableReminderAnimStory", 16);
		}
	}

	void DisableReminderAnimStory ()
	{
		EnableCanvas ();
		GameManager1.instance.mainCam.GetComponent<Camera> ().enabled = true;
		GameManager1.instance.mainCam.GetComponent<vThirdPersonCamera> ().useCamMovement = true;
		animReminderStory.SetActive (false);
	}

	/// <summary>
	/// no indexes animPickDropPoint. After 2.5 seconds the first child of that point is hidden, and
	/// after 8 seconds the animation ends. Calling again within 8 seconds changes animNum, so the
	/// pending calls act on the new index.
	/// </summary>
	public void PlayPickDropAnim (int no)
	{
		animNum = no;
		DisableCanvas ();
		GameManager1.instance.mainCam.GetComponent<Camera> ().enabled = false;
		GameManager1.instance.mainCam.GetComponent<vThirdPersonCamera> ().useCamMovement = true;
		friendInCar.SetActive (true);
		animPickDropPoint [animNum].SetActive (true);
		Invoke ("disableFriend", 2.5f);
		Invoke ("DisablePickDropAnim", 8);
	}

	void disableFriend ()
	{
		animPickDropPoint [animNum].transform.GetChild (0).gameObject.SetActive (false);
	}

	public void DisablePickDropAnim ()
	{
		// Unlike the other cutscene endings, this re-enables only entries 2 and 3 of disableCanvas
		// and sets useCamMovement to false.
		GameManager1.instance.disableCanvas [2].SetActive (true);
		GameManager1.instance.disableCanvas [3].SetActive (true);
		GameManager1.instance.mainCam.GetComponent<Camera> ().enabled = true;
		GameManager1.instance.mainCam.GetComponent<vThirdPersonCamera> ().useCamMovement = false;
		animPickDropPoint [animNum].SetActive (false);
	}

	void UpdateInventoryInfo ()
	{		
		inventoryAmmoText[0].text = "Ammo: "+PlayerPrefs.GetInt ("RiffleAmmo");

		inventoryAmmoText[1].text = "Ammo: "+PlayerPrefs.GetInt ("MissileAmmo");

		inventoryAmmoText[2].text = "Ammo: "+PlayerPrefs.GetInt ("MachineGunAmmo");

		for (int i = 0; i < AvailableCashText.Length; i++) {
			AvailableCashText [i].text = PlayerPrefs.GetInt ("Cash").ToString ();
		}		

		// Lock sprites are only switched on here; BuyWeapon hides them on purchase, and because
		// the key is then 1, they stay hidden.
		if (PlayerPrefs.GetInt ("WeaponLocked1") == 0) {
			lockedSprite [0].SetActive (true);
		}

		if (PlayerPrefs.GetInt ("WeaponLocked2") == 0) {
			lockedSprite [1].SetActive (true);
		}

	}

	void ShowWeaponsButtons ()
	{		
		// Buttons appear once a weapon is owned and are never hidden by this method.
		if (PlayerPrefs.GetInt ("WeaponLocked1") == 1) {
			missileBtn.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("WeaponLocked2") == 1) {
			machineGunBtn.SetActive (true);
		}
	}

	/// <summary>
	/// A true status means a win. A win adds levelPoints to Cash, advances ReminderAnimCount,
	/// saves, and fills and shows the win dialog. A loss grants nothing. Both paths log a
	/// progression event, schedule an interstitial after 1 second on Android or iPhone, and disable
	/// every AudioSource in stopAudios.
	/// </summary>
	public void GameOverUI (bool status)
	{

		if (status) {
            
            PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + GameManager1.instance.levelStats.levelPoints);
           
			if (PlayerPrefs.GetInt ("ReminderAnimCount") <= 1) {
				PlayerPrefs.SetInt ("ReminderAnimCount", PlayerPrefs.GetInt ("ReminderAnimCount") + 1);
			} else {
				PlayerPrefs.SetInt ("ReminderAnimCount", 0);
			}

			PlayerPrefs.Save ();

			gameWinDailog.GetChild (1).GetComponent<Text> ().text = "YOU HAVE EARNED : " + GameManager1.instance.levelStats.levelPoints + " CASH";
			gameWinDailog.gameObject.SetActive (true);
			myAudio.PlayOneShot (gameWin);
           
            // The level label is currentLevel + 1, so currentLevel 0 is logged as "Level 1 Win";
            // both outcomes use GAProgressionStatus.Start.
            GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "Level "+(GameManager1.instance.currentLevel+1)+" Win");

			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				Invoke ("WinDelay", 1);		
			}

		} else {

			gameLoseDailog.gameObject.SetActive (true);
			myAudio.PlayOneShot (gameLose);
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Level " + (GameManager1.instance.currentLevel + 1) + " Lose");
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				Invoke ("LoseDelay", 1);
			}
		}

		foreach (AudioSource a in stopAudios) {
			a.enabled = false;
		}
	}

	void WinDelay(){
		// Logs the screen name and shows interstitial slot 2 only while RemoveAds is 0; LoseDelay
		// does the same with slot 3.
		ConsoliAds.Instance.LogScreen("Level "+(GameManager1.instance.currentLevel+1)+" Win");
		if(PlayerPrefs.GetInt("RemoveAds") == 0)
			ConsoliAds.Instance.ShowInterstitial(2);
	}

	void LoseDelay(){
		ConsoliAds.Instance.LogScreen("Level "+(GameManager1.instance.currentLevel+1)+" Lose");
		if(PlayerPrefs.GetInt("RemoveAds") == 0)
			ConsoliAds.Instance.ShowInterstitial(3);
	}


	public void InitialAnimStory ()
	{
		DisableCanvas ();
		GameManager1.instance.mainCam.GetComponent<Camera> ().enabled = false;
		GameManager1.instance.mainCam.GetComponent<vThirdPersonCamera> ().useCamMovement = true;
		animInitialStory.SetActive (true);
		// After 20 seconds of scaled time, DisableInitialAnimStory restores the camera and
		// canvases and opens the story dialog.
		Invoke ("DisableInitialAnimStory", 20);
	}

	void DisableInitialAnimStory ()
	{
			animInitialStory.SetActive (false);
		GameManager1.instance.mainCam.GetComponent<Camera> ().enabled = true;
		GameManager1.instance.mainCam.GetComponent<vThirdPersonCamera> ().useCamMovement = true;
			EnableCanvas ();
			InitialStoryDialog ();	

	}

	void InitialStoryDialog ()
	{
		storyDailog.gameObject.SetActive (true);
	}

	/// <summary>
	/// Each call advances one page. The first call sets storyCount to 1, hiding page 0 and showing
	/// page 1. The fourth call reaches 4, which closes the dialog and opens the help screen.
	/// </summary>
	void CloseStoryDialog ()
	{
		myAudio.PlayOneShot (instructionSound);
		storyCount++;
		if (storyCount < 4) {
			initialStoryText [storyCount - 1].gameObject.SetActive (false);
			initialStoryText [storyCount].gameObject.SetActive (true);
			initialStorySprites [storyCount - 1].gameObject.SetActive (false);
			initialStorySprites [storyCount].gameObject.SetActive (true);
		} else {
			storyDailog.gameObject.SetActive (false);
			ShowHelpScreen ();
		}
	}

	void ShowHelpScreen ()
	{
		Time.timeScale = 0f;
		helpDailog.gameObject.SetActive (true);
	}

	public void HelpOk ()
	{
		myAudio.PlayOneShot (instructionSound);
        helpDailog.gameObject.SetActive(false);

        // If one 300000 installment is affordable and fewer than five are paid, time stays at 0
        // and Update opens the installment dialog; otherwise play resumes here.
        if (PlayerPrefs.GetInt("Cash") >= 300000 && PlayerPrefs.GetInt("PaidInstallment") < 5)
        {
            checkInstallmentsNow = true;
        }
        else
        {
            Time.timeScale = 1f;
        }
	}

    /// <summary>
    /// A payment with cash 700000 and 2 paid leaves cash 400000 and 3 paid. With too little cash
    /// nothing is charged. In both cases the dialog closes after 2 seconds of real time, since time
    /// is paused; once all five are paid, it closes at once.
    /// </summary>
    public void PayInstallment()
    {
        if(PlayerPrefs.GetInt("PaidInstallment") < 5)
        {
            if(PlayerPrefs.GetInt("Cash") >= 300000)
            {
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - 300000);
                PlayerPrefs.SetInt("PaidInstallment", PlayerPrefs.GetInt("PaidInstallment")+1);
                remainingInstallments = 5 - PlayerPrefs.GetInt("PaidInstallment");
                StartCoroutine(InvokeRealtime(DisableInstallmentDialog, 2f));
            }
            else
            {
                StartCoroutine(InvokeRealtime(DisableInstallmentDialog, 2f));
            }
        }
        else
        {
            DisableInstallmentDialog();
        }
    }

    public void DisableInstallmentDialog()
    {
        installmentDialog.gameObject.SetActive(false);
        // Closing this dialog is what resumes play after HelpOk left time at 0.
        Time.timeScale = 1f;
    }

	public void ShowHealthPopUp ()
	{
		// A scale of 0.01 slows play almost to a stop instead of freezing it.
		Time.timeScale = 0.01f;
		moreHealthDailog.gameObject.SetActive (true);
	}
	public void ShowRewardedVideoForHealth ()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			ConsoliAds.Instance.ShowRewardedVideo(5);
			// The callback is subscribed after the video is requested and removes itself when it
			// runs, so one completion grants one reward. Off mobile, no video is requested and
			// only the time scale is restored.
			ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCallBackForHealth;
			moreHealthDailog.gameObject.SetActive (false);
		}
		Time.timeScale = 1f;
	}

	public void RewardedVideoCallBackForHealth ()
	{
		// Sets health to 50 outright rather than adding to it.
		GameManager1.instance.playerHealth = 50;
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBackForHealth;
	}

	public void RewardedVideoNo ()
	{
		Time.timeScale = 1f;
		moreTimeDailog.gameObject.SetActive (false);
		moreHealthDailog.gameObject.SetActive (false);
	}

	public void ShowTimePopUp ()
	{
		Time.timeScale = 0.01f;
		moreTimeDailog.gameObject.SetActive (true);
	}

	public void ShowRewardedVideoForTime ()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			ConsoliAds.Instance.ShowRewardedVideo(5);
			ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCallBackForTime;
			moreTimeDailog.gameObject.SetActive (false);
		}
		Time.timeScale = 1f;
	}

	public void RewardedVideoCallBackForTime ()
	{
		// Grants the extra time by calling StartTimer with 60 once the rewarded video completes.
		GameManager1.instance.TimerRef.StartTimer (60);
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBackForTime;
	}

	public void ShowInventoryDialog ()
	{
		// Pauses fully; BackToGameplay restores the scale to 1.
		Time.timeScale = 0f;
		inventoryDailog.gameObject.SetActive (true);
	}

	public void BackToGameplay ()
	{
		myAudio.PlayOneShot (instructionSound);
		Time.timeScale = 1f;
		inventoryDailog.gameObject.SetActive (false);
	}

	/// <summary>
	/// isWeaponUnlocked is true when the weapon is owned, so that path buys ammo. Rifle: 5000 for 50
	/// rounds. Missile: 20000 for 20. Machine gun: 20000 for 200. An unowned weapon falls through
	/// to BuyWeapon.
	/// </summary>
	public void BuyAmmo (int weaponIndex)
	{
		PlayButtonSound ();
		if (isWeaponUnlocked(weaponIndex)) {
			if (weaponIndex == 0) {
				if (PlayerPrefs.GetInt ("Cash") >= 5000) {
					PlayerPrefs.SetInt ("RiffleAmmo", PlayerPrefs.GetInt ("RiffleAmmo") + 50);
					PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") - 5000);
				} else {
					noCashText.SetActive (true);
					// InvokeRealtime is needed because the inventory dialog holds the time scale
					// at 0, where a plain Invoke would not fire.
					StartCoroutine (InvokeRealtime (DisableNoCashText, 2));
					ShowCashStoreDialog ();
				}
			} else if (weaponIndex == 1) {
				if (PlayerPrefs.GetInt ("Cash") >= 20000) {
					PlayerPrefs.SetInt ("MissileAmmo", PlayerPrefs.GetInt ("MissileAmmo") + 20);
					PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") - 20000);
				} else {
					noCashText.SetActive (true);
					StartCoroutine (InvokeRealtime (DisableNoCashText, 2));
					ShowCashStoreDialog ();
				}
			} else if (weaponIndex == 2) {
				if (PlayerPrefs.GetInt ("Cash") >= 20000) {
					PlayerPrefs.SetInt ("MachineGunAmmo", PlayerPrefs.GetInt ("MachineGunAmmo") + 200);
					PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") - 20000);
				} else {
					noCashText.SetActive (true);
					StartCoroutine (InvokeRealtime (DisableNoCashText, 2));
					ShowCashStoreDialog ();
				}
			}
			// Saves even when the purchase failed; an owned index other than 0–2 changes nothing.
			PlayerPrefs.Save ();
		} else {
			BuyWeapon (weaponIndex);
		}
	}

	/// <summary>
	/// Index 1 (missile) costs 150000 and sets ammo to 20; index 2 (machine gun) costs 200000 and
	/// sets ammo to 50. Ammo is set rather than added, and any other index does nothing.
	/// </summary>
	public void BuyWeapon (int buyWeaponIndex)
	{		
		if (buyWeaponIndex == 1) {
			if (PlayerPrefs.GetInt ("Cash") >= 150000) {
				PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") - 150000);
				PlayerPrefs.SetInt ("WeaponLocked1", 1);
				PlayerPrefs.SetInt ("MissileAmmo", 20);
				PlayerPrefs.Save ();
				lockedSprite [0].SetActive (false);
				// Lets the weapon's WeaponStats reload its settings after the unlock.
				player.weapons [buyWeaponIndex].GetComponent<WeaponStats> ().SetWeaponPreferences ();
			} else {
				noCashText.SetActive (true);
				StartCoroutine (InvokeRealtime (DisableNoCashText, 2));
				ShowCashStoreDialog ();
			}
		} else if (buyWeaponIndex == 2) {
			if (PlayerPrefs.GetInt ("Cash") >= 200000) {
				PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") - 200000);
				PlayerPrefs.SetInt ("WeaponLocked2", 1);
				PlayerPrefs.SetInt ("MachineGunAmmo", 50);
				PlayerPrefs.Save ();
				lockedSprite [1].SetActive (false);
				player.weapons [buyWeaponIndex].GetComponent<WeaponStats> ().SetWeaponPreferences ();
			} else {
				noCashText.SetActive (true);
				StartCoroutine (InvokeRealtime (DisableNoCashText, 2));
				ShowCashStoreDialog ();
			}
		}
	}

	void DisableNoCashText ()
	{
		noCashText.SetActive (false);
	}

	/// <summary>
	/// Calls the method after that many seconds of unscaled time, so it also runs while a dialog
	/// holds the time scale at 0.
	/// </summary>
	IEnumerator InvokeRealtime (System.Action method, float time)
	{
		yield return new WaitForSecondsRealtime (time);
		method ();
	}

	bool isWeaponUnlocked (int gunIndex)
	{
		// A value of 1 means owned despite the key name; a missing key reads 0, which means not
		// owned.
		if (PlayerPrefs.GetInt ("WeaponLocked" + gunIndex) == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// An owned weapon below level 3 costs 50000 per level and adds its upgradeRate to
	/// WeaponDamage{index}. At level 3 with enough cash nothing happens, not even a sound; an
	/// unowned weapon is ignored.
	/// </summary>
	public void WeaponUpgrade (int weaponIndex)
	{		
		if (isWeaponUnlocked (weaponIndex)) {
			if (PlayerPrefs.GetInt ("Cash") >= 50000) {
					if (PlayerPrefs.GetInt ("WeaponUpgradeLevel" + weaponIndex) < 3) {						
						PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") - 50000);
						PlayerPrefs.SetInt ("WeaponUpgradeLevel" + weaponIndex, PlayerPrefs.GetInt ("WeaponUpgradeLevel" + weaponIndex) + 1);
						PlayerPrefs.SetFloat ("WeaponDamage" + weaponIndex, PlayerPrefs.GetFloat ("WeaponDamage" + weaponIndex) + player.weapons [weaponIndex].GetComponent<WeaponStats> ().upgradeRate);
						PlayerPrefs.Save ();
						SetWeaponLevels ();
						player.weapons [weaponIndex].GetComponent<WeaponStats> ().GetWeaponDetails ();
						myAudio.PlayOneShot (buyUpgrade);
					}
			} else {
				myAudio.PlayOneShot (notEnoughMoney);
				ShowCashStoreDialog ();
			}
		}
	}

	void SetWeaponLevels ()
	{
		// A level of N switches on the first N pips: level 2 turns on children 0 and 1 of that
		// weapon's entry.
		for (int j = 0; j < 3; j++) {
			if (j < PlayerPrefs.GetInt ("WeaponUpgradeLevel0")) {
				WeaponUpgradeLevel [0].transform.GetChild (j).gameObject.SetActive (true);
			}
			if (j < PlayerPrefs.GetInt ("WeaponUpgradeLevel1")) {
				WeaponUpgradeLevel [1].transform.GetChild (j).gameObject.SetActive (true);
			}
			if (j < PlayerPrefs.GetInt ("WeaponUpgradeLevel2")) {
				WeaponUpgradeLevel [2].transform.GetChild (j).gameObject.SetActive (true);
			}
		}
	}

	public void UpgradeHealth ()
	{
		if (PlayerPrefs.GetInt ("Cash") >= 50000) {
			if (PlayerPrefs.GetInt ("HealthLevel") < 3) {
				PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") - 50000);
				PlayerPrefs.SetInt ("HealthLevel", PlayerPrefs.GetInt ("HealthLevel") + 1);
				// Adds GameManager1's HealthUpgrade to the stored total, then SetPlayerHealth
				// applies it.
				PlayerPrefs.SetFloat ("UpgradedHealth", PlayerPrefs.GetFloat ("UpgradedHealth") + GameManager1.instance.HealthUpgrade);
				PlayerPrefs.Save ();
				SetHealthLevels ();
				GameManager1.instance.SetPlayerHealth ();
				myAudio.PlayOneShot (buyUpgrade);
			}
		} else {
			myAudio.PlayOneShot (notEnoughMoney);
			ShowCashStoreDialog ();
		}
	}

	public void SetHealthLevels ()
	{
		// Switches on one indicator per health level, entries 0 to HealthLevel − 1.
		for (int i = 0; i < PlayerPrefs.GetInt ("HealthLevel"); i++) {
			HealthUpgradeLevel [i].SetActive (true);
		}
	}

	void ShowCashStoreDialog ()
	{
		PlayButtonSound ();
		cashStoreDialog.gameObject.SetActive (true);
	}

	public void BuyCashPackage (int packageNum)
	{
		PlayButtonSound ();
		if (packageNum == 0) {
			// Package numbers 0, 1 and 2 map to product ids 1, 2 and 3; any other value is
			// ignored.
			GSF_InAppController.Instance.BuyInAppProduct (1);
		} else if (packageNum == 1) {
			GSF_InAppController.Instance.BuyInAppProduct (2);
		} else if (packageNum == 2) {
			GSF_InAppController.Instance.BuyInAppProduct (3);
		}
	}

	public void BackToInventory ()
	{
		PlayButtonSound ();
		cashStoreDialog.gameObject.SetActive (false);
		inventoryDailog.gameObject.SetActive (true);
	}

	IEnumerator Loading (string LevelName)
	{
		// Stores the operation so Update can drive the slider; the coroutine ends when the scene
		// has finished loading.
		asyncLevelLoad = SceneManager.LoadSceneAsync (LevelName);
		
		yield return asyncLevelLoad;
	}
}
