/*
 * Trigger volume that deals a tagged player one more than its maximum hit points and destroys any
 * other object entering it.
 */
using UnityEngine;

public class InstantDeathCollider : MonoBehaviour {
	void OnTriggerEnter(Collider col) {
		if(col.gameObject.tag == "Player") {
			// Kill the player
			FPSPlayer player = col.GetComponent<FPSPlayer>();
			player.ApplyDamage(player.maximumHitPoints+1);
		}
		else if(col.GetComponent<Rigidbody>()) {
			Destroy(col.GetComponent<Rigidbody>().gameObject);
		}
		else {
			Destroy(col.gameObject);
		}
	}
	
	/// <summary>
	/// When the component is added or reset in the editor, adds a trigger BoxCollider only if no
	/// collider exists.
	/// </summary>
	void Reset() {
		if(GetComponent<Collider>() == null) {
			gameObject.AddComponent<BoxCollider>();
			GetComponent<Collider>().isTrigger = true;
		}
	}
}
