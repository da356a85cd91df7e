/*
 * Records the object's starting pose at Start; after each pick-up, waits resetDelay seconds,
 * clears any Poser on its parent, detaches the object, restores that pose and makes its Rigidbody
 * non-kinematic.
 */
using UnityEngine;
using System.Collections;

namespace RootMotion.FinalIK.Demos {
	
	public class ResetInteractionObject : MonoBehaviour {

		private Vector3 defaultPosition;
		private Quaternion defaultRotation;
		public float resetDelay = 1.0f;

		private void Start() {
            defaultPosition = transform.position;
            defaultRotation = transform.rotation;
        }
        private void OnPickUp(Transform t) {
            // Cancelling the pending reset makes a repeated pick-up restart the countdown, so only
            // one reset runs.
            StopAllCoroutines();
            StartCoroutine(ResetObject(Time.time + resetDelay));
        }

        /// <summary>
        /// Polls once per frame until the absolute time passed in.
        /// </summary>
        IEnumerator ResetObject(float resetTime) {
            while (Time.time < resetTime) yield return null;

            Poser poser = transform.parent.GetComponent<Poser>();
            if (poser != null) {
                poser.poseRoot = null;
                poser.weight = 0f;
            }

            transform.parent = null;
            transform.position = defaultPosition;
            transform.rotation = defaultRotation;

            if (GetComponent<Rigidbody>() != null) GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
