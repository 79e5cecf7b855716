/*
 * Launches the bullet with a single forward impulse and destroys it after Lifetime seconds. On its
 * first trigger contact it damages a Player-tagged object, then destroys itself.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyBulletMover : MonoBehaviour
{
    public int Lifetime;
    public float Speed = 80f;
    public float damage = 10;

    private void Start()
    {
        Destroy(gameObject, Lifetime);
        GetComponent<Rigidbody>().AddForce(transform.forward*Speed, ForceMode.Impulse);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.CompareTag("Player"))
        {
            GameManager1.instance.ReducePlayerHealth(damage);
        }
        Destroy(gameObject);
    }
}
