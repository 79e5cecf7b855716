/*
 * Fires rockets from a helicopter at the active player, alternating between two weapon pivots.
 * FixedUpdate aims at the target and records the offset to it. Update counts the reload down and
 * calls FireMissile while the squared distance is under maxRange. FireMissile fires only once the
 * reload reaches 0 and raycasts from the chosen pivot. A hit starts a coroutine that spawns the
 * rocket after a delay proportional to the distance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class EnemyHeliShooter : MonoBehaviour
{
    public GameObject           rocket;
    public float                RocketReloadTime;
    public GameObject[]         WeaponsPivot;
    public float maxRange;
    public float heliHealth = 50;

    [HideInInspector]
    public Transform target;

    private bool                _rightRocketSide = true;
    private Transform            pivot;
    private GameObject _heli;
    private Vector3 playerPos;
    private bool dead;
    private float               _curRocketReload;

    bool isInRange;

    void Awake()
    {
        _heli = transform.parent.gameObject;
    }

    private void FixedUpdate()
    {
        // The target is re-read from the game manager every physics step.
        target = GameManager1.instance.activePlayer;
        transform.LookAt(target);
        playerPos = target.position - transform.position;
    }

    void Update()
    {
        if (_curRocketReload > 0f)
            _curRocketReload -= Time.deltaTime;

        if (playerPos.sqrMagnitude < maxRange)
        {
            isInRange = true;
        }
        else
        {
            isInRange = false;
        }

        if (isInRange)
        {
            FireMissile();
        }
    }

    private void FireMissile()
    {
        if (_curRocketReload <= 0f)        // Checking missile reload
        {
            if (_rightRocketSide)
            {
                pivot = WeaponsPivot[0].transform;
            }
            else
            {
                pivot = WeaponsPivot[1].transform;
            } 
            _rightRocketSide = !_rightRocketSide;

            RaycastHit hit;
            // The shot happens only if the ray hits. The delay is distance × 0.018, so a hit 100
            // units away spawns the rocket after 1.8 s.
            if (Physics.Raycast(pivot.position, pivot.forward, out hit))
            {
                StartCoroutine(RocketFlight(hit.point, hit.collider.gameObject, Vector3.Distance(pivot.position, hit.point) * 0.018f));
            }
            // The reload restarts whether or not the ray hit anything.
            _curRocketReload = RocketReloadTime;
        }
    }

    /// <summary>
    /// The rocket spawns at the pivot field's pose when the wait ends, which is whichever pivot was
    /// chosen most recently by then.
    /// </summary>
    private IEnumerator RocketFlight(Vector3 point, GameObject target, float time)
    {
        yield return new WaitForSeconds(time);
        Instantiate(rocket, pivot.position, pivot.rotation);
    }

    public void ReduceEnemyHeliHealth(float damage)
    {
        heliHealth -= damage;
        // The first time health reaches 0 it is set to 0, the kill is reported and the object is
        // removed after 0.5 s.
        if (heliHealth <= 0 && !dead)
        {
            dead = true;
            heliHealth = 0;
            GameManager1.instance.updateSubObjective();
            Destroy(gameObject,0.5f);
        }
    }
}
