/*
 * Above speed 2, the engine sound plays with pitch 1 + speed × 0.03 (speed 20 gives 1.6);
 * otherwise it mutes and the idle object turns on.
 */
using UnityEngine;

public class CarSound : MonoBehaviour {
	public GameObject idleAudio;
	AudioSource myAudio;
	float pitch;
	public Rigidbody rb;

	void Start(){
		myAudio = GetComponent<AudioSource> ();
	}
	
	void Update(){
		if (rb.velocity.magnitude > 2) {
			myAudio.pitch = 1 + (rb.velocity.magnitude * 0.6f) / 20;
			myAudio.mute = false;
			idleAudio.SetActive (false);
		} else {
			idleAudio.SetActive (true);
			myAudio.mute = true;
		}
	}
}
