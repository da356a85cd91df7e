/*
 * Trigger volume that deals a tagged player one more than its maximum hit points and plays a
 * squish sound at the player's position, at most once.
 */
using UnityEngine;

public class ElevatorCrushCollider : MonoBehaviour {
	
	public AudioClip squishSnd;
	
	private bool fxPlayed;
	
	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag == "Player") {
			// Kill the player
			FPSPlayer player = col.GetComponent<FPSPlayer>();
			if(player && !fxPlayed) {
				player.ApplyDamage(player.maximumHitPoints+1);
				AudioSource.PlayClipAtPoint(squishSnd, player.transform.position,0.75f);
				// Never reset, so later entries by any player do nothing for this component's
				// lifetime.
				fxPlayed = true;
			}
		}
	}
	
	void Reset() {
		if(GetComponent<Collider>() == null) {
			gameObject.AddComponent<BoxCollider>();
			GetComponent<Collider>().isTrigger = true;
		}
	}
}
