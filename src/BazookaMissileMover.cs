/*
 * Fires a missile forward once; on its first collision it spawns a short effect, damages any
 * Enemy-tagged object and removes itself, otherwise it expires after Lifetime seconds.
 */
using UnityEngine;

public class BazookaMissileMover : MonoBehaviour
{
	public int Lifetime;
	public float Speed = 80f;
	public float damage = 100f;

	public GameObject collisionEffect;
	// Start is called before the first frame update
	void Start()
	{
		Destroy(gameObject, Lifetime);
		// Impulse applies Speed as one instant push, so no further force is added after launch.
		GetComponent<Rigidbody>().AddForce(transform.forward * Speed, ForceMode.Impulse);
	}

	void OnCollisionEnter(Collision other)
	{
		GameObject collision = Instantiate(collisionEffect, transform.position, transform.rotation);
		Destroy(collision, 2f);
		if (other.transform.CompareTag("Enemy"))
		{
			other.gameObject.GetComponent<EnemyFireGrounded>().ReduceEnemyHealth(damage);
		}
		Destroy(gameObject);
	}
}
