/*
 * Starts the boss music when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class ActivateBossMusic : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag("Player")) {
			GameObject.FindObjectOfType<MusicController>().startBossMusic();
		}
	}
}
