/*
 * Any collision with a Player-tagged object deals 1000 damage through the game manager.
 */
using UnityEngine;

public class DestroyPlayer : MonoBehaviour {

	void OnCollisionEnter(Collision other){
		if (other.transform.CompareTag ("Player")) {
			GameManager1.instance.ReducePlayerHealth (1000);
		}
	}
}
