/*
 * Handles hits from a particle-based gun: each particle collision deals damage chosen by the
 * target's tag, Enemy or car, then moves one shared hit effect to the contact point and replays
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletScript : MonoBehaviour
{
	public float damage;
	public Transform hitEffect;
	private ParticleSystem part;
	private List<ParticleCollisionEvent> collisionEvents;

	// Start is called before the first frame update
	void Start()
	{
		part = GetComponent<ParticleSystem>();
		collisionEvents = new List<ParticleCollisionEvent>();
	}

	private void OnParticleCollision(GameObject other)
	{
		// Refills the reused list with this object's contact points; only index 0 is read below.
		part.GetCollisionEvents(other, collisionEvents);
		if (other.CompareTag("Enemy"))
		{
			other.GetComponent<EnemyFireGrounded>().ReduceEnemyHealth(damage);
		}
		else if (other.CompareTag("car"))
		{
			other.GetComponent<CarDamage>().ReduceCarHealth(damage);
		}
		if (hitEffect)
		{
			hitEffect.position = collisionEvents[0].intersection;
			hitEffect.GetComponent<ParticleSystem>().Play();
		}
	}
}
