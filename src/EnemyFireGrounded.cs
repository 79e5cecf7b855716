/*
 * Makes a stationary enemy aim and shoot at the game manager's active player while in range, and
 * handles its health and death. Update picks the target, checks range and aims, optionally turning
 * on yaw only. It then spawns bullets and gun sounds on separate timers and starts the Shoot
 * animation once per stretch in range; StopAnimation re-arms that start. ReduceEnemyHealth updates
 * the slider and runs the death steps the first time health reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyFireGrounded : MonoBehaviour {
	public GameObject bullet; 		
	public Transform bulletSpawnLocation;
	public float fireRate;
	public float fireRateSound;
	public AudioClip gunSound;
	public float maxRange;
	public float destroyEnemyAfterDeathIn = 3;
	public float enemyHealth;
	public GameObject mainCanvas;
    public Slider healthSlider;
    public GameObject blast;
    public bool useBlastOnDeath;
    bool startFire;
	float nextFireTime;
	float nextFireTimeSound;
	AudioSource audioSource;
	Animator anime;
	Transform target;
	Vector3 playerPos;
	bool isInRange;
	bool dead;
	public bool lockToYaxis = true;
	bool triggerAnime = true;

	void Start () {
		audioSource = GetComponent<AudioSource> ();
		anime = GetComponent<Animator> ();
    }

    private void Update() {
        // The last non-null activePlayer is kept as the target, so a null value leaves the
        // previous target in place.
        if (GameManager1.instance.activePlayer)
        {
            target = GameManager1.instance.activePlayer;
        }

        if (GameManager1.instance.gameOver)
        {
            StopAnimation();
            return;
        }
		
		mainCanvas.transform.transform.LookAt (target);
		playerPos = target.position - transform.position;

		// maxRange is compared against the squared distance, so a maxRange of 400 means 20 units.
		if (playerPos.sqrMagnitude < maxRange) {
			isInRange = true;
		} else {
			isInRange = false;
		}

		if (!isInRange) {
			StopAnimation ();
		}

		if (!isInRange||dead) {
			return;
		}
		
		transform.LookAt (target);
		if (lockToYaxis)
			transform.eulerAngles = new Vector3 (0,transform.eulerAngles.y,0);

		// Enemy Periodic Fire Shooting
		if(Time.time > nextFireTime + fireRate) {
			nextFireTime = Time.time;
			Instantiate(bullet,bulletSpawnLocation.position,bulletSpawnLocation.rotation);
			nextFireTime += fireRate;
		}
		if (Time.time > nextFireTimeSound + fireRateSound) {
			nextFireTimeSound = Time.time;
            if (audioSource)
            {
                audioSource.PlayOneShot(gunSound);
            }
			nextFireTimeSound += fireRateSound;
		}
		// Enemy Periodic Fire Shooting

        if (triggerAnime) {
            triggerAnime = false;
            StartAnimation();
        }
	}

	public void ReduceEnemyHealth(float damage){
        enemyHealth -= damage;
        healthSlider.value = enemyHealth;
        // The dead flag makes the death steps run once. The collider is disabled, the object is
        // unparented and the sub-objective is reported, and the object is destroyed
        // destroyEnemyAfterDeathIn seconds later.
        if (enemyHealth <= 0 && !dead) {
            dead = true;
			if (anime) {
				anime.SetTrigger ("Dead");
			}
			mainCanvas.SetActive (false);
			if (GetComponent <CapsuleCollider> ()) {
				GetComponent <CapsuleCollider> ().enabled = false;
			} else if (GetComponent <BoxCollider> ()) {
				GetComponent <BoxCollider> ().enabled = false;
			}
			transform.parent = null;
            GameManager1.instance.updateSubObjective();
            if (useBlastOnDeath)
            {
                GameObject blst = Instantiate(blast, transform.position, transform.rotation);
                Destroy(blst, 2f);
            }
            Destroy (gameObject, destroyEnemyAfterDeathIn);
		}
	}

	void StartAnimation(){
		startFire = true;
        if (anime) {
			anime.SetBool ("Shoot", true);
		}
	}

	void StopAnimation(){
		startFire = false;
        if (anime) {
			anime.SetBool ("Shoot", false);
		}

		triggerAnime = true;
	}
}
