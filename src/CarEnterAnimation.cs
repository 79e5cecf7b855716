/*
 * Moves the player into and out of vehicles found by a forward raycast. FixedUpdate casts from
 * rayCastPoint against layer 12 and checks the hit collider's name. On a match it shows an enter
 * button and records either the car's enter point, seat point, door and transform, or else the
 * tank or the heli. Update reacts to the cross-platform buttons. For a car it hides the player,
 * shows the dumyAnimationMan figure and runs the Invoke chain EnterCar, CloseDoor, CloseDoorReset.
 * Exiting runs ExitCar, UpDumy, CloseDoorAferExiting and CloseDoorResetAfterExit, which ends in
 * ResetScript. Update's per-frame lerps and these delayed steps share the openDoor, closeDoor,
 * triggerAnimation and entering/exiting flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class CarEnterAnimation : MonoBehaviour {
	public Transform player;
	public Transform dumyAnimationMan;
	public Transform rayCastPoint;
	public Transform mainCam;
	public Transform buyDailog;
	public DoorAxis useDoorAxis;
	public bool useNegativeAxis;
	public AudioClip doorOpenSound;
	public AudioClip doorCloseSound;
	public GameObject carEnterButton;
	public GameObject carExitButton;
	public GameObject tankEnterButton;
	public GameObject heliEnterButton;
	public GameObject playerControlles;
	public GameObject commonControlles;
	public GameObject carControlles;
	public GameObject tankControlles;
	public GameObject heliControlles;
	[HideInInspector]
	public Transform car;
	[HideInInspector]
	public Transform tank;
	[HideInInspector]
	public Transform heli;
	Animator anime;
	AudioSource myAudio;
	RaycastHit hit;
	Transform carEnterPoint;
	Transform carSitPoint;
	Transform carDoor;
	bool openDoor;
	bool closeDoor;
	bool exitingCar;
	bool enteringCar;
	bool enteringTank;
	public float openDoorAngle = 60;
	public float rayForwardDistance = 2f;
	public float characterMovementSmoothing = 5f;
	public float characterSittingSmoothing = 5f;
	[HideInInspector]
    public bool openDailog = true;
    /// <summary>
    /// Makes the objective update on entering NormalCar in levels 4 or 6 happen only the first
    /// time.
    /// </summary>
    bool doOnce = true;
	/// <summary>
	/// True while the figure walks to the enter point; false from EnterCar until CloseDoorReset,
	/// while Update pulls it onto the seat.
	/// </summary>
	bool triggerAnimation = true;
    /// <summary>
    /// Bit 12 only, so the raycast sees only objects on layer 12.
    /// </summary>
    int layerMask = 1 << 12;
    int doorRotationDirection = 1;

	void Start(){
		anime = dumyAnimationMan.GetComponent<Animator> ();
		myAudio = GetComponent<AudioSource> ();
		// Starts with no car, so the exit-button check in Update waits until a raycast records
		// one.
		car = null;
	}

	void Update(){
		// Expects FixedUpdate to have set car and carEnterPoint already; enteringCar blocks repeat
		// presses until CloseDoorReset clears it. Timeline from the press: EnterCar at 1 s,
		// CloseDoor at 2 s, CloseDoorReset at 3 s.
		if (CrossPlatformInputManager.GetButtonDown ("EnterCar") && !enteringCar) {
            enteringCar = true;
            // The figure starts from the player's pose, so the walk to the enter point begins
            // where the player stood.
            dumyAnimationMan.position = new Vector3(player.position.x, player.position.y,player.position.z);
            dumyAnimationMan.rotation = player.rotation;
            player.gameObject.SetActive(false);
            playerControlles.SetActive(false);
			commonControlles.SetActive(false);
			dumyAnimationMan.gameObject.SetActive (true);
			Invoke ("EnterCar", 1f);

            if (GameManager1.instance.currentLevel == 4||GameManager1.instance.currentLevel == 6)
            {
                if (car.transform.name == "NormalCar" && doOnce)
                {
                    doOnce = false;
                    GameManager1.instance.objectives[0].gameObject.SetActive(false);
                    GameManager1.instance.updateObjective();
                }
            }
        }

		if (enteringCar && triggerAnimation) {
			// This is an exponential approach, not a timed move: at 60 fps with smoothing 5 the
			// factor is about 0.083, so each frame covers roughly 8% of the remaining gap.
			dumyAnimationMan.position = Vector3.Lerp (dumyAnimationMan.position, carEnterPoint.position, characterMovementSmoothing * Time.deltaTime);
			dumyAnimationMan.rotation = Quaternion.Slerp (dumyAnimationMan.rotation, carEnterPoint.rotation, characterMovementSmoothing * Time.deltaTime);
		}

		if (!triggerAnimation) {
			dumyAnimationMan.position = Vector3.Lerp (dumyAnimationMan.position, carSitPoint.position, characterSittingSmoothing * Time.deltaTime);
			dumyAnimationMan.rotation = Quaternion.Slerp (dumyAnimationMan.rotation, carSitPoint.rotation, characterSittingSmoothing * Time.deltaTime);
		}

		// Mathf.LerpAngle takes the short way across 0/360, and the other two axes are forced to 0
		// each frame. With rate 3 at 60 fps, each frame covers about 5% of the remaining angle.
		if (openDoor) {
			if (useDoorAxis == DoorAxis.Xaxis) {
				carDoor.localEulerAngles = new Vector3 (Mathf.LerpAngle (carDoor.localEulerAngles.x, openDoorAngle, 3 * Time.deltaTime), 0, 0);
			} else if (useDoorAxis == DoorAxis.Yaxis) {
				carDoor.localEulerAngles = new Vector3 (0,Mathf.LerpAngle (carDoor.localEulerAngles.y, openDoorAngle, 3 * Time.deltaTime), 0);
			} else if (useDoorAxis == DoorAxis.Zaxis) {
				carDoor.localEulerAngles = new Vector3 (0, 0, Mathf.LerpAngle (carDoor.localEulerAngles.z, openDoorAngle, 3 * Time.deltaTime));
			}
		}
		if (closeDoor) {
			if (useDoorAxis == DoorAxis.Xaxis) {
				carDoor.localEulerAngles = new Vector3 (Mathf.LerpAngle (carDoor.localEulerAngles.x, 0f, 3 * Time.deltaTime), 0, 0);
			} else if (useDoorAxis == DoorAxis.Yaxis) {
				carDoor.localEulerAngles = new Vector3 (0,Mathf.LerpAngle (carDoor.localEulerAngles.y, 0f, 3 * Time.deltaTime), 0);
			} else if (useDoorAxis == DoorAxis.Zaxis) {
				carDoor.localEulerAngles = new Vector3 (0, 0, Mathf.LerpAngle (carDoor.localEulerAngles.z, 0f, 3 * Time.deltaTime));
			}
		}

		// The exit button shows only while the car's speed is below 1.
		if (car != null) {
			if (car.GetComponent<RCC_CarControllerV3>().speed < 1) {
				carExitButton.SetActive (true);
			} else {
				carExitButton.SetActive (false);
			}
		}

		// exitingCar blocks repeats until ResetScript clears it. Car control is switched off
		// before the exit sequence starts.
		if (CrossPlatformInputManager.GetButtonDown ("ExitCar") && !exitingCar) {
			exitingCar = true;
			carControlles.SetActive (false);
			car.GetComponent<RCC_CarControllerV3> ().canControl = false;
			ExitCar ();
		}

		// A tank has no door animation: the player is hidden at once and the camera follows the
		// tank's first child. enteringTank guards both this and heli entry, so while it is true
		// neither button responds.
		if (CrossPlatformInputManager.GetButtonDown ("EnterTank") && !enteringTank) {
			enteringTank = true;
			player.gameObject.SetActive (false);
			playerControlles.SetActive (false);
			commonControlles.SetActive (false);
			tankControlles.SetActive (true);
            // The first objective is hidden only when LevelSpots is inactive in the hierarchy.
            if (!GameManager1.instance.LevelSpots.gameObject.activeInHierarchy)
            {
                GameManager1.instance.objectives[0].gameObject.SetActive(false);
                GameManager1.instance.updateObjective();
            }
            GameManager1.instance.miniMap.m_Target = tank.gameObject;
            GameManager1.instance.activePlayer = tank;
			mainCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().enabled = false;
			mainCam.GetComponent<CameraSmoothFollow> ().target = tank.GetChild (0);
			mainCam.GetComponent<CameraSmoothFollow> ().enabled = true;
			mainCam.GetComponent<vThirdPersonCamera> ().useCamMovement = false;
		}
		// Unlike the tank path, this leaves commonControlles on, hides the heli's child 1 and
		// enables its HeliController.
		if (CrossPlatformInputManager.GetButtonDown ("EnterHeli") && !enteringTank) {
			enteringTank = true;
			player.gameObject.SetActive (false);
			playerControlles.SetActive (false);
			heliControlles.SetActive (true);
            if (!GameManager1.instance.LevelSpots.gameObject.activeInHierarchy)
            {
                GameManager1.instance.objectives[0].gameObject.SetActive(false);
                GameManager1.instance.updateObjective();
            }
            GameManager1.instance.miniMap.m_Target = heli.gameObject;
            GameManager1.instance.activePlayer = heli;
            heli.GetChild(1).gameObject.SetActive(false);
			heli.GetComponent<HeliController> ().enabled = true;
			mainCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().enabled = false;
			mainCam.GetComponent<CameraSmoothFollow> ().target = heli.GetChild (0);
			mainCam.GetComponent<CameraSmoothFollow> ().enabled = true;
			mainCam.GetComponent<vThirdPersonCamera> ().useCamMovement = false;
		}
	}

    /// <summary>
    /// Returns the car flags to their idle state and forgets the car, so the next entry needs a
    /// fresh raycast hit. It does not touch doOnce or enteringTank.
    /// </summary>
    public void ResetScript()
    {
        enteringCar = false;
        triggerAnimation = true;
        openDoor = false;
        closeDoor = false;
        openDoor = false;
        exitingCar = false;
        car = null;
    }

	/// <summary>
	/// Runs 1 s after the press. With root motion off, the animator does not move the figure while
	/// Update lerps it to the seat.
	/// </summary>
	void EnterCar(){
		triggerAnimation = false;
		openDoor = true;
		anime.applyRootMotion = false;
		anime.SetTrigger ("CarEnter");
		myAudio.PlayOneShot (doorOpenSound);
		Invoke ("CloseDoor", 1f);
	}

	/// <summary>
	/// Runs 2 s after the press. It hands the camera to RCC_Camera on the car, and it parents the
	/// figure to the seat so the figure rides with the car.
	/// </summary>
	void CloseDoor(){
		openDoor = false;
		closeDoor = true;
        mainCam.GetComponent<vThirdPersonCamera>().useCamMovement = false;
        mainCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow> ().enabled = false;
		mainCam.GetComponent<RCC_Camera> ().enabled = true;
		mainCam.GetComponent<RCC_Camera>().playerCar = car;
		mainCam.GetComponent<RCC_Camera>().GetPlayerCar ();
        GameManager1.instance.activePlayer = car;
		dumyAnimationMan.parent = carSitPoint;
		Invoke ("CloseDoorReset", 1f);
	}

	/// <summary>
	/// Runs 3 s after the press. It snaps the door shut and sets the figure's local pose on its
	/// seat parent to zero. Only then does it give the car control and its controls.
	/// </summary>
	void CloseDoorReset(){
		closeDoor = false;
		triggerAnimation = true;
		enteringCar = false;
		carDoor.localEulerAngles = Vector3.zero;
		dumyAnimationMan.localPosition = Vector3.zero;
		dumyAnimationMan.localRotation = Quaternion.identity;
		car.GetComponent<RCC_CarControllerV3> ().canControl = true;
		carControlles.SetActive (true);
        GameManager1.instance.miniMap.m_Target = car.gameObject;
        myAudio.PlayOneShot (doorCloseSound);
	}

	/// <summary>
	/// Root motion is turned on so the exit animation can move the figure. UpDumy runs at 2.5 s and
	/// the door close at 4 s, which in turn schedules the final reset at 4.5 s.
	/// </summary>
	void ExitCar(){
		openDoor = true;
		anime.applyRootMotion = true;
		anime.SetTrigger ("ExitCar");
		myAudio.PlayOneShot (doorOpenSound);
		Invoke ("UpDumy", 2.5f);
		Invoke ("CloseDoorAferExiting", 4);
	}
	void UpDumy(){
		openDoor = false;
		// Sets the figure's local height to 0.7 relative to the seat it is still parented to.
		dumyAnimationMan.localPosition = new Vector3 (dumyAnimationMan.localPosition.x, 0.7f, dumyAnimationMan.localPosition.z);
	}
	void CloseDoorAferExiting(){
		closeDoor = true;
        Invoke("CloseDoorResetAfterExit", 0.5f);
        GameManager1.instance.activePlayer = GameManager1.instance.playerChar;
    }
	void CloseDoorResetAfterExit(){
		closeDoor = false;
		carDoor.localEulerAngles = Vector3.zero;
		// The player takes the figure's x and z, with its world height fixed at 1.
		player.position = new Vector3 (dumyAnimationMan.position.x, 1f, dumyAnimationMan.position.z);
		player.rotation = dumyAnimationMan.rotation;
		mainCam.GetComponent<RCC_Camera> ().enabled = false;
		dumyAnimationMan.gameObject.SetActive (false);
		player.gameObject.SetActive (true);
		playerControlles.SetActive (true);
		commonControlles.SetActive (true);
		mainCam.GetComponent<vThirdPersonCamera> ().useCamMovement = true;
		myAudio.PlayOneShot (doorCloseSound);
        GameManager1.instance.miniMap.m_Target = player.gameObject;
        // Unparents the figure before ResetScript clears car, so the figure no longer follows the
        // car.
        dumyAnimationMan.parent = null;
        ResetScript();
	}

	void FixedUpdate () {
        // RaycastHit.transform is the hit Rigidbody's transform when there is one, so car, tank
        // and heli are the vehicle roots. The name checks use the collider itself.
        if (Physics.Raycast(rayCastPoint.position, rayCastPoint.forward, out hit, rayForwardDistance, layerMask)) {
			if (hit.collider.transform.name == "DoorColliderCar") {
                // In level 6, a SuperCar not yet bought (PlayerPrefs "super" is 0) opens the buy
                // dialog instead of offering entry.
                if (GameManager1.instance.currentLevel==6&&hit.transform.name== "SuperCar" && PlayerPrefs.GetInt("super")==0) {
                    if (openDailog) {
                        openDailog = false;
                        OpenBuyDailog();
                    }
				}
                else
                {
                    carEnterButton.SetActive(true);
                    // Expects the vehicle root to hold the enter point at child 1 and the seat at
                    // child 2, and the door to be the collider's parent.
                    carEnterPoint = hit.transform.GetChild(1);
                    carSitPoint = hit.transform.GetChild(2);
                    carDoor = hit.collider.transform.parent;
                    car = hit.transform;
                }
			} else if (hit.collider.transform.name == "DoorColliderTank") {
				tankEnterButton.SetActive (true);
				tank = hit.transform;
			} else if (hit.collider.transform.name == "DoorColliderHeli") {
				heliEnterButton.SetActive (true);
				heli = hit.transform;
			}
		} else {
			carEnterButton.SetActive (false);
			tankEnterButton.SetActive (false);
			heliEnterButton.SetActive (false);
			// On foot, a miss also forgets the car, so no exit is offered outside it.
			if (player.gameObject.activeSelf)
				car = null;
		}

		Debug.DrawRay (rayCastPoint.position, rayCastPoint.forward * rayForwardDistance, Color.green);
	}

    public void OpenBuyDailog()
    {
        // A time scale of 0.01 slows the game to 1% speed while the dialog is up. Child 2's Text
        // shows the "Cash" value saved in PlayerPrefs.
        Time.timeScale = 0.01f;
        buyDailog.GetChild(2).GetComponent<Text>().text = "YOU HAVE: " + PlayerPrefs.GetInt("Cash") + " CASH";
        buyDailog.gameObject.SetActive(true);
    }
}
