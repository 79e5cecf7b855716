/*
 * Runs one gameplay scene from free roam through a mission to its result. Awake publishes the
 * component in the static instance so trigger scripts such as LevelSpot can reach it, and Start
 * then wires the player, camera, minimap and background sound. A mission flows from
 * ShowMissionStatement to AcceptMission, then either straight to StartMission for level 0 or
 * through PlayPreLevelAnimation and a timed DelayAnim. Objectives advance through updateObjective
 * and updateSubObjective until WinDelay, while ReducePlayerHealth or BlastPlayer schedule
 * LoseDelay. Both paths end in GameOver, which the callOnce flag lets through once per mission.
 */
using UnityEngine;

using Advertisements = UnityEngine.Advertisements;

using UnityEngine.UI;

using GameAnalyticsSDK;

public class GameManager1 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently woken instance, so other scripts can use it only after
    /// this component has woken.
    /// </summary>
    public static GameManager1 instance;

    // player public variables
    [HideInInspector]
    public int currentObjective;

    public Transform playerChar;
    public Transform[] otherVehicles;
    public Transform Levels;
    public Transform LevelSpots;
    public GameObject mainCam;
    public bl_MiniMap miniMap;
    public GameObject blast;
    public GameObject friendInCar;
    public GameObject[] disableShoot;
    public GameObject[] disableCanvas;
    public Slider HealthSlider;
    public GameObject carControls;

    public AudioClip BGSFX_FreeRoam;
    public AudioClip BGSFX_InLevel;

    // reward variables
    [HideInInspector]
    public float HealthUpgrade = 20;

    // game status variables
    public bool gameOver = false;
    /// <summary>
    /// Taken from LevelStats.animLength and used as the delay in seconds before DelayAnim runs.
    /// </summary>
    private float levelAnimLength;
    public float playerHealth;
    [HideInInspector]
    public float targetTime;

    // private variables accessed by code
    [HideInInspector]
    public Timer TimerRef;
    [HideInInspector]
    public int currentLevel;
    [HideInInspector]
    public UIManager uiManRef;
    [HideInInspector]
    public Transform activeLevel;
    [HideInInspector]
    public LevelStats levelStats;
    [HideInInspector]
    public Transform activePlayer;
    [HideInInspector]
    public GameObject[] objectives;

    // other script variables
    private bool callOnce = true;
    /// <summary>
    /// deadOnce lets the death sequence run once, and callHealthOnce limits the low-health popup to
    /// one showing; nothing in this class sets either back to true.
    /// </summary>
    private bool deadOnce = true;
    private bool callHealthOnce = true;

    /// <summary>
    /// Cleared while a mission dialog is open and set again when the mission is accepted or
    /// cancelled.
    /// </summary>
    public bool carAudio = true;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        TimerRef = GetComponent<Timer>();
        uiManRef = GetComponent<UIManager>();
        SetPlayer();
        SetCamera();
        SetMapTarget();
        PlayBGSound();

        // A RemoveAds value of 0 is also what GetInt returns for a key that was never stored, so
        // fresh installs take this branch.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            ConsoliAds.Instance.HideNativeAd();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetPlayer()
    {
        activePlayer = playerChar;
        SetPlayerHealth();
    }
    public void SetPlayerHealth()
    {
        // A stored value of 0, including a missing key, is raised to 40, so a fresh install starts
        // with 40 health; any other stored value is used as it is.
        if (PlayerPrefs.GetFloat("UpgradedHealth") == 0)
        {
            PlayerPrefs.SetFloat("UpgradedHealth", PlayerPrefs.GetFloat("UpgradedHealth") + 40);
        }
        playerHealth = PlayerPrefs.GetFloat("UpgradedHealth");
        HealthSlider.value = playerHealth;
    }
    public void SetCamera()
    {
        // Chooses the camera rig from the player's components in this order: an on-foot shooter
        // gets the third-person camera, a player carrying RCC_Camera gets RCC_Camera, and a heli
        // or tank gets CameraSmoothFollow. If none match, the camera components are left as they
        // were.
        if (activePlayer.GetComponent<PlayerShootingControls>() != null)
        {
            mainCam.GetComponent<CameraSmoothFollow>().enabled = false;
            mainCam.GetComponent<RCC_Camera>().enabled = false;
            mainCam.GetComponent<vThirdPersonCamera>().enabled = true;
        }
        else if (activePlayer.GetComponent<RCC_Camera>() != null)
        {
            mainCam.GetComponent<CameraSmoothFollow>().enabled = false;
            mainCam.GetComponent<vThirdPersonCamera>().enabled = false;
            mainCam.GetComponent<RCC_Camera>().enabled = true;
        }

        else if(activePlayer.GetComponent<HeliController>() != null)
        {
            mainCam.GetComponent<RCC_Camera>().enabled = false;
            mainCam.GetComponent<vThirdPersonCamera>().enabled = false;
            mainCam.GetComponent<CameraSmoothFollow>().enabled = true;
            // Heli and tank are followed through their first child, so such a player needs at
            // least one child transform.
            mainCam.GetComponent<CameraSmoothFollow>().target = activePlayer.GetChild(0).transform;
        }
        else if (activePlayer.GetComponent<TankController>() != null)
        {
            mainCam.GetComponent<RCC_Camera>().enabled = false;
            mainCam.GetComponent<vThirdPersonCamera>().enabled = false;
            mainCam.GetComponent<CameraSmoothFollow>().enabled = true;
            mainCam.GetComponent<CameraSmoothFollow>().target = activePlayer.GetChild(0).transform;
        }
    }
    private void SetMapTarget()
    {
        miniMap.m_Target = activePlayer.gameObject;
    }
    void SetOtherVehicles()
    {
        // Each spawn point's name must parse as an index into otherVehicles. For example, a point
        // named "2" moves otherVehicles[2] onto it and activates it. A non-numeric name or an
        // out-of-range index throws and ends StartMission before PlayBGSound.
        for (int i = 0; i < levelStats.otherVehiclePos.Length; i++)
        {
            int j = int.Parse(levelStats.otherVehiclePos[i].name);
            otherVehicles[j].position = levelStats.otherVehiclePos[i].position;
            otherVehicles[j].rotation = levelStats.otherVehiclePos[i].rotation;
            otherVehicles[j].gameObject.SetActive(true);
        }
    }


    public void PlayBGSound()
    {
        // Re-enables the AudioSource that StopBGSound switched off before Play restarts it from
        // the beginning.
        mainCam.GetComponent<AudioSource>().enabled = true;
        mainCam.GetComponent<AudioSource>().Play();
    }
    public void StopBGSound()
    {
        mainCam.GetComponent<AudioSource>().enabled = false;
    }

    void StartMission()
    {
        // activate player
        Time.timeScale = 1;
        // Hiding the level spots keeps other mission triggers out of reach while this mission
        // runs; nothing in this class shows them again.
        DeActiveLevelSpots();
        // On foot, every entry of disableCanvas is turned back on; in a vehicle only entries 2 and
        // 3 and the car controls are, so the array needs at least four entries.
        if (playerChar.gameObject.activeInHierarchy)
        {
            for (int i = 0; i < disableCanvas.Length; i++)
            {
                disableCanvas[i].SetActive(true);
            }
        }
        else
        {
            disableCanvas[2].SetActive(true);
            disableCanvas[3].SetActive(true);
            carControls.SetActive(true);
        }
        CheckActivePlayer();
        // Objectives come from the level at currentLevel, and each mission runs from its first
        // objective and shows its own result once.
        currentObjective = 0;
        callOnce = true;
        objectives = Levels.GetChild(currentLevel).GetComponent<LevelStats>().levelObjectives;
        // targetTime has to be set by AcceptMission before this point, because the timer starts
        // from it.
        StartTimerNow();
        SetOtherVehicles();
        PlayBGSound();

        // Levels are reported one-based, so a currentLevel of 0 is sent as "Level 1 Start".
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Level " + (instance.currentLevel + 1) + " Start");
    }

    public void ShowMissionStatement(string missionDesc, int linkedLevel)
    {
        carAudio = false;
        // show mission statement dialog box with proper information
        currentLevel = linkedLevel;
        // Level index 6 is gated by the Level7Locked key. When the key is 0 or missing, that
        // spot's minimap icon turns red and the installment dialog opens instead; otherwise the
        // icon turns green and the normal mission dialog opens.
        if (currentLevel != 6)
        {
            uiManRef.missionStatementDialog.SetActive(true);
            uiManRef.missionText.text = missionDesc;
        }
        else if (currentLevel == 6)
        {
            if (PlayerPrefs.GetInt("Level7Locked") == 0)
            {
                LevelSpots.GetChild(6).gameObject.GetComponent<bl_MiniMapItem>().IconColor = Color.red;
                uiManRef.installmentDialog.gameObject.SetActive(true);
            }
            else
            {
                LevelSpots.GetChild(6).gameObject.GetComponent<bl_MiniMapItem>().IconColor = Color.green;
                uiManRef.missionStatementDialog.SetActive(true);
                uiManRef.missionText.text = missionDesc;
            }
        }
    }

    public void AcceptMission()
    {
        carAudio = true;
        uiManRef.PlayButtonSound();
        uiManRef.missionStatementDialog.SetActive(false);
        // Levels and LevelSpots children are matched by index, so currentLevel must be a valid
        // child index of Levels.
        activeLevel = Levels.GetChild(currentLevel);
        activeLevel.gameObject.SetActive(true);
        levelStats = activeLevel.GetComponent<LevelStats>();
        targetTime = levelStats.levelTime;
        // check if level is first or not as first level does not require an introductory animation
        if (currentLevel == 0)
        {
            // as the level is first one, directly call the StartMission function
            StartMission();
        }
        else
        {
            // start animation first as level does is not the first one
            PlayPreLevelAnimation();
        }
        Time.timeScale = 1;
    }
    public void CancelMission()
    {
        carAudio = true;
        uiManRef.PlayButtonSound();
        uiManRef.missionStatementDialog.SetActive(false);
        uiManRef.missionText.text = string.Empty;
        // Resetting to 0 keeps a refused level index from being carried into later calls.
        currentLevel = 0;
        Time.timeScale = 1;
        
    }
    void PlayPreLevelAnimation()
    {
        Time.timeScale = 1;
        // stop background freeroam music
        StopBGSound();

        // disable all control layouts, timing ui and player script
        for (int i = 0; i < disableCanvas.Length; i++)
        {
            disableCanvas[i].SetActive(false);
        }
        carControls.SetActive(false);
        // The camera is switched off only for an on-foot player; CheckActivePlayer turns it and
        // the camera movement back on when the mission starts.
        if (playerChar.gameObject.activeInHierarchy)
        {
            mainCam.GetComponent<vThirdPersonCamera>().useCamMovement = false;
            mainCam.GetComponent<Camera>().enabled = false;
        }
        // activate animation gameobject acording to mission
        levelStats.levelAnim.SetActive(true);

        // get the animation time length so that we can stop playing animation at its end
        levelAnimLength = levelStats.animLength;
        // Invoke runs on scaled time, which is why timeScale is set to 1 first. For example, an
        // animLength of 5 calls DelayAnim five seconds later.
        Invoke("DelayAnim", levelAnimLength);
    }


    void CheckActivePlayer()
    {
        if (playerChar.gameObject.activeInHierarchy)
        {
            mainCam.GetComponent<Camera>().enabled = true;
            mainCam.GetComponent<vThirdPersonCamera>().useCamMovement = true;
            carControls.SetActive(false);
        }
        else
        {
            carControls.SetActive(true);
            disableCanvas[2].SetActive(true);
            disableCanvas[3].SetActive(true);
        }
    }
    void DelayAnim()
    {
        // Level index 7 plays its intro in two parts: child 0 is hidden, child 1 is shown, and
        // StartMission waits a further 9 seconds in DelayForAnim2. Its levelAnim therefore needs
        // at least two children.
        if (currentLevel != 7)
        {
            levelStats.levelAnim.SetActive(false);
            StartMission();
        }
        else
        {
            levelStats.levelAnim.transform.GetChild(0).gameObject.SetActive(false);
            levelStats.levelAnim.transform.GetChild(1).gameObject.SetActive(true);
            Invoke("DelayForAnim2", 9f);
        }
    }
    void DelayForAnim2()
    {
        levelStats.levelAnim.SetActive(false);
        StartMission();
    }

    void DeActiveLevelSpots()
    {
        LevelSpots.gameObject.SetActive(false);
    }

    public void StartTimerNow()
    {
        // stop is cleared before starting because updateObjective sets it when the last objective
        // is finished.
        TimerRef.stop = false;
        TimerRef.StartTimer(targetTime);
    }
    public void updateObjective()
    {
        // Objective 0 is never activated here. For example, with three objectives the first two
        // calls activate objectives[1] and objectives[2], and the third call brings the index to
        // 3, which ends the mission.
        currentObjective++;

        // check if all objectives are completed, if yes then player finished the mission else activate next task
        if (currentObjective >= objectives.Length)
        {
            TimerRef.stop = true;
            // The win is reported three seconds later through WinDelay and GameOver.
            Invoke("WinDelay", 3);
        }
        else
        {
            objectives[currentObjective].gameObject.SetActive(true);
        }
    }
    public void updateSubObjective()
    {
        // Cancelling first merges bursts of calls, so several sub-objective updates within a
        // second lead to a single check one second after the last one.
        CancelInvoke("checkAfterWait");
        Invoke("checkAfterWait", 1.0f);
    }
    void checkAfterWait()
    {
        // The current objective advances only once it has no child transforms left.
        if (objectives[currentObjective].transform.childCount <= 0)
        {
            updateObjective();
        }
    }
    void LoseDelay()
    {
        GameOver(false);
    }
    void WinDelay()
    {
        GameOver(true);
    }
    public void GameOver(bool status)
    {
        // Only the first win or loss of a mission reaches the UI, and StartMission re-arms the
        // flag. PlayerPrefs are written to disk before the result screen opens.
        if (callOnce)
        {
            callOnce = false;
            PlayerPrefs.Save();
            uiManRef.GameOverUI(status);

        }
    }

    void StopAnimation()
    {
        // The finished objective is hidden while currentObjective still points at it, before
        // updateObjective moves the index on.
        objectives[currentObjective].gameObject.SetActive(false);
        mainCam.GetComponent<Camera>().enabled = true;
        friendInCar.SetActive(true);
        updateObjective();
    }

    public void ReducePlayerHealth(float damage)
    {
        // Health may go below zero. For example, 40 health taking 45 damage leaves -5, which
        // starts the death sequence once.
        playerHealth -= damage;
        HealthSlider.value = playerHealth;
        if (playerHealth <= 0 && deadOnce)
        {
            deadOnce = false;
            gameOver = true;
            // An on-foot player gets the Dead animator trigger; any other player gets a blast
            // effect that is destroyed after 2 seconds.
            if (activePlayer.GetComponent<PlayerShootingControls>() != null)
            {
                activePlayer.GetComponent<Animator>().SetTrigger("Dead");
            }
            else
            {
                GameObject bulBlast = Instantiate(blast, activePlayer.position, activePlayer.rotation);
                Destroy(bulBlast, 2);
            }
            DisableShoots();
            Invoke("LoseDelay", 3f);
        }

        // The low-health popup is offered only on Android and iOS, below 10 health, at most once,
        // and only when an ad is ready.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (playerHealth < 10 && callHealthOnce && Advertisements.Advertisement.IsReady())
            {
                callHealthOnce = false;
                uiManRef.ShowHealthPopUp();
            }
        }

    }
    /// <summary>
    /// Tank death path. It expects activePlayer to carry TankController, TankSound, AudioSource and
    /// Rigidbody, and it shares deadOnce with ReducePlayerHealth so that only one death sequence
    /// runs.
    /// </summary>
    public void BlastPlayer()
    {
        if (deadOnce)
        {
            deadOnce = false;
            gameOver = true;

            activePlayer.GetComponent<TankController>().enabled = false;
            activePlayer.GetComponent<TankSound>().enabled = false;
            activePlayer.GetComponent<AudioSource>().enabled = false;
            // Clearing the follow target stops the camera from tracking the wreck.
            mainCam.GetComponent<CameraSmoothFollow>().target = null;
            activePlayer.GetComponent<Rigidbody>().velocity = Vector3.zero;
            activePlayer.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            GameObject bulBlast = Instantiate(blast, activePlayer.position, activePlayer.rotation);
            Destroy(bulBlast, 2);
            Invoke("LoseDelay", 3f);
            // Drag rises at 2 seconds, one second before the loss is reported at 3.
            Invoke("IncreaseDrag", 2f);
        }

    }
    void IncreaseDrag()
    {
        // The wreck stays where it was blasted.
        activePlayer.GetComponent<Rigidbody>().drag = 100;
    }
    void DisableShoots()
    {
        // Hides every object in disableShoot; nothing in this class shows them again.
        foreach (GameObject objects in disableShoot)
        {
            objects.SetActive(false);
        }
    }

}
