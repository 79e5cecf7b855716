/*
 * Turns the Fire button into player shooting: Update reads input, sets the animator flags and the
 * groundShooting flag, then calls Shoot and ShowAmmo every frame. Shoot fires whichever entry of
 * weapons is active by raycasting from the camera, damaging colliders tagged Enemy or car,
 * spending ammo stored in PlayerPrefs and spawning effects. ActivateWeapon must run before firing,
 * because it picks the active weapon and copies in its fireRate, weaponDamage and spawn point.
 * LateUpdate and FixedUpdate read groundShooting to aim the upper body and pull the camera in.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class PlayerShootingControls : MonoBehaviour
{
	private Rigidbody rb;
	private Animator anime;
	public Transform mainCam, spine;
	public GameObject bullet, bazookaMissile;
	public Transform bulletSpawnPoint;
	/// <summary>
	/// Layer mask passed to every raycast in Shoot, so only colliders on the layers it selects can
	/// be hit within the 1000-unit range.
	/// </summary>
	int layerMask = 513;
	public Transform playerUperBody;
	public Vector3 uperBodyRotation;
	public Transform dumyUperRotation;
	RaycastHit hit;
	public GameObject crossHair;
	float camRot;
	bool groundShooting = false;
	/// <summary>
	/// Last point a raycast hit. It is never reset, so when a ray misses, the impact effect spawns
	/// where the previous shot landed.
	/// </summary>
	Vector3 hitPoint;
	public ParticleSystem bulletShells;
	public GameObject[] bulletsprite;
	public GameObject BulletEffect, MissileEffect;
	/// <summary>
	/// Both values are copied from the active weapon's WeaponStats by SetWeaponDamage, and both
	/// stay 0 until ActivateWeapon runs.
	/// </summary>
	[HideInInspector]public float fireRate,weaponDamage;
	public Text RiffleAmmo,MissileAmmo,MachineGunAmmo;
	public GameObject[] weapons;
	public GameObject fireButton;
	/// <summary>
	/// Time of the last shot; Shoot compares Time.time against it plus fireRate to space shots
	/// apart.
	/// </summary>
	[HideInInspector]public float nextFireTime;
	public float fireRateSound = 0.2f;
	private float nextFireTimeSound = 0;
	void Start ()
	{
		anime = GetComponent<Animator>();
	}
	
	void Update ()
	{
		// While Fire is held with the bazooka, each frame schedules bazookaGroundShooting one
		// second ahead. As a result, groundShooting turns on only after about a second of holding,
		// and releasing the button cancels every pending call.
		if (CrossPlatformInputManager.GetButton ("Fire")) {
			if (weapons [1].activeInHierarchy) {
				Invoke ("bazookaGroundShooting", 1f);
				anime.SetBool ("BazookaShooting", true);
			} else {
				groundShooting = true;
				anime.SetBool ("BulletShooting", true);
			}
			// Turns the whole body to the camera's yaw so that shots leave in the direction the
			// camera faces.
			camRot = mainCam.eulerAngles.y;
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x,camRot,transform.eulerAngles.z);
		} else {
			// Releasing Fire resets the shooting state and hides the shells and both bullet
			// sprites.
			groundShooting = false;
			CancelInvoke ("bazookaGroundShooting");
			anime.SetBool ("BulletShooting", false);
			anime.SetBool ("BazookaShooting", false);
			bulletShells.gameObject.SetActive (false);
			bulletsprite [0].gameObject.SetActive (false);
			bulletsprite [1].gameObject.SetActive (false);
		}
			// Shoot runs every frame, not only while Fire is held; its own checks decide whether
			// anything fires.
			Shoot ();
			ShowAmmo ();
	}
	void LateUpdate ()
	{
		if (groundShooting) {
			// Runs in LateUpdate so the camera's pitch is applied after the Animator has posed the
			// body this frame, keeping the upper body tilted with the camera.
			playerUperBody.transform.rotation = Quaternion.Euler (mainCam.transform.eulerAngles.x, playerUperBody.transform.eulerAngles.y, 0);
		}
	}
	void FixedUpdate ()
	{
		changeCameraPos ();
	}
	void changeCameraPos ()
	{
		// Pulls the third-person camera in to distance 1 while shooting; nothing in this class
		// sets it back.
		if (groundShooting) {
			mainCam.GetComponent<vThirdPersonCamera> ().distance = 1f;
		}
	}
	void bazookaGroundShooting ()
	{
		groundShooting = true;
	}
	void ShowAmmo ()
	{
		RiffleAmmo.text = PlayerPrefs.GetInt ("RiffleAmmo").ToString ();
		MissileAmmo.text = PlayerPrefs.GetInt ("MissileAmmo").ToString ();
		MachineGunAmmo.text = PlayerPrefs.GetInt ("MachineGunAmmo").ToString ();
	}
	void Shoot ()
	{
		if (groundShooting) {
			// Shots end up spaced by twice fireRate. With fireRate 0.5 and a shot at Time.time 10,
			// nextFireTime becomes 10 here and then 10.5 below, so the next shot needs Time.time
			// above 11.
			if (Time.time > nextFireTime + fireRate) {
				nextFireTime = Time.time;
				// After ActivateWeapon only one weapon is active, so exactly one of these branches
				// matches it: index 1 uses MissileAmmo, 0 uses RiffleAmmo and 2 uses
				// MachineGunAmmo.
				if (weapons [1].activeInHierarchy) {
					if (CheckAmmo ()) {
						if (Physics.Raycast (mainCam.position, mainCam.transform.forward, out hit, 1000, layerMask)) {
							hitPoint = hit.point;
							if (hit.collider.tag == "Enemy") {
								hit.collider.gameObject.GetComponent<EnemyFireGrounded> ().ReduceEnemyHealth (weaponDamage);
							} else if (hit.collider.tag == "car") {
								hit.collider.gameObject.GetComponent<CarDamage> ().ReduceCarHealth (weaponDamage);
							}
						}
						// Ammo is spent whether or not the ray hit anything.
						PlayerPrefs.SetInt ("MissileAmmo", PlayerPrefs.GetInt ("MissileAmmo") - 1);
						// Damage here comes from the raycast above. The spawned missile is pushed
						// along the body's forward direction and destroyed after two seconds.
						GameObject bulletGO = Instantiate (bazookaMissile, bulletSpawnPoint.position, mainCam.transform.rotation);
						bulletGO.GetComponent<Rigidbody> ().AddForce (transform.forward * 5, ForceMode.Impulse);
						Destroy (bulletGO, 2f);
						GameObject muzzleOneCl = Instantiate (MissileEffect, hitPoint, Quaternion.Euler (0, 90, 0));
						Destroy (muzzleOneCl, 2f);
					}
				} else if (weapons [0].activeInHierarchy) {
					if (CheckAmmo ()) {
						mainCam.GetComponent<ShakeObject> ().ShakeCamera (0.03f, 0.1f);
						if (Physics.Raycast (mainCam.position, mainCam.transform.forward, out hit, 1000, layerMask)) {
							hitPoint = hit.point;
							if (hit.collider.tag == "Enemy") {
								hit.collider.gameObject.GetComponent<EnemyFireGrounded> ().ReduceEnemyHealth (weaponDamage);
							} else if (hit.collider.tag == "car") {
								hit.collider.gameObject.GetComponent<CarDamage> ().ReduceCarHealth (weaponDamage);
							}
						}
						PlayerPrefs.SetInt ("RiffleAmmo", PlayerPrefs.GetInt ("RiffleAmmo") - 1);
						GameObject muzzleOneCl = Instantiate (BulletEffect, hitPoint, Quaternion.Euler (0, 45, 0));
						Destroy (muzzleOneCl, 1f);
						bulletShells.gameObject.SetActive (true);
						bulletsprite [0].gameObject.SetActive (true);
					} else {
						bulletShells.gameObject.SetActive (false);	
						bulletsprite [0].gameObject.SetActive (false);
					}
				} else if (weapons [2].activeInHierarchy) {
					if (CheckAmmo ()) {
						mainCam.GetComponent<ShakeObject> ().ShakeCamera (0.03f, 0.1f);
						if (Physics.Raycast (mainCam.position, mainCam.transform.forward, out hit, 1000, layerMask)) {
							hitPoint = hit.point;
							if (hit.collider.tag == "Enemy") {
								hit.collider.gameObject.GetComponent<EnemyFireGrounded> ().ReduceEnemyHealth (weaponDamage);
							} else if (hit.collider.tag == "car") {
								hit.collider.gameObject.GetComponent<CarDamage> ().ReduceCarHealth (weaponDamage);
							}
						}
						PlayerPrefs.SetInt ("MachineGunAmmo", PlayerPrefs.GetInt ("MachineGunAmmo") - 1);
						GameObject muzzleOneCl = Instantiate (BulletEffect, hitPoint, Quaternion.Euler (0, 45, 0));
						Destroy (muzzleOneCl, 1f);
						bulletShells.gameObject.SetActive (true);
						bulletsprite [1].gameObject.SetActive (true);
					} else {
						bulletShells.gameObject.SetActive (false);	
						bulletsprite [1].gameObject.SetActive (false);
					}
				}
				nextFireTime += fireRate;
			}
		}
		// Sound and a light shake depend only on the Fire button and ammo, not on groundShooting,
		// so for the bazooka they start before the one-second delay ends. They use the same
		// doubled spacing: 0.4 s with fireRateSound 0.2.
		if (CrossPlatformInputManager.GetButton ("Fire")) {
			if (CheckAmmo ()) {
				if (Time.time > nextFireTimeSound + fireRateSound) {
					nextFireTimeSound = Time.time;
					mainCam.GetComponent<ShakeObject> ().ShakeCamera (0.01f, 0.1f);
					GetComponent<AudioSource> ().Play ();
					nextFireTimeSound += fireRateSound;
				}
			}
		}
	}
	/// <summary>
	/// Returns true when the active weapon's PlayerPrefs ammo key holds at least 1, and false when
	/// no weapon is active.
	/// </summary>
	bool CheckAmmo ()
	{
		if (weapons [0].activeInHierarchy) {
			if (PlayerPrefs.GetInt ("RiffleAmmo") >= 1) {
				return true;
			} else {
				return false;
			}
		} else if (weapons [1].activeInHierarchy) {
			if (PlayerPrefs.GetInt ("MissileAmmo") >= 1) {
				return true;
			} else {
				return false;
			}
		}else if (weapons [2].activeInHierarchy) {
			if (PlayerPrefs.GetInt ("MachineGunAmmo") >= 1) {
				return true;
			} else {
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Called with 0, 1 or 2 to make that weapon the only active one, load its preferences and
	/// stats, and take its first child as bulletSpawnPoint. Other indices change no activation but
	/// are still used to index weapons below.
	/// </summary>
	public void ActivateWeapon (int weaponIndex)
	{
		fireButton.SetActive (true);
		if (weaponIndex == 0) {
			weapons [0].SetActive (true);
			weapons [1].SetActive (false);
			weapons [2].SetActive (false);
		} else if (weaponIndex == 1) {
			weapons [1].SetActive (true);
			weapons [0].SetActive (false);
			weapons [2].SetActive (false);
		} else if (weaponIndex == 2) {
			weapons [2].SetActive (true);
			weapons [0].SetActive (false);
			weapons [1].SetActive (false);
		}
		weapons [weaponIndex].GetComponent<WeaponStats> ().SetWeaponPreferences ();
		SetWeaponDamage (weaponIndex);
		bulletSpawnPoint = weapons [weaponIndex].transform.GetChild (0).transform;
	}
	void SetWeaponDamage (int weaponIndex)
	{
		fireRate = weapons [weaponIndex].GetComponent<WeaponStats> ().fireRate;
		weaponDamage = weapons [weaponIndex].GetComponent<WeaponStats> ().weaponDamage;

	}
}
