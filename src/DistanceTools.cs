using UnityEngine;


public class DistanceTools {
	
	private static void GetTargetDifference(Transform startTransform, Transform endTransform, out Vector3 targetDiff) {
		targetDiff = endTransform.position - startTransform.position;
	}
	
	private Vector3 GetTargetDifference(Transform startTransform, Transform endTransform) {
		return (endTransform.position - startTransform.position);
	}
	
	/// <summary>
	/// Determines if an object is an internal distance from another object
	/// </summary>
	/// <param name="startTransform">Start transform.</param>
	/// <param name="endTransform">End transform.</param>
	/// <param name="requiredDistance">Required distance.</param>
	public static bool IsWithinDistance(Transform startTransform, Transform endTransform, float requiredDistance) {
		// Compares squared lengths to skip a square root; e.g. distance 3 gives 9, offset (2,2,0)
		// gives 8, so true. Exactly on the boundary returns false.
		float requiredSqrDistance = requiredDistance * requiredDistance;
		
		Vector3 targetDiff = Vector3.zero;
		GetTargetDifference(startTransform, endTransform, out targetDiff);
		
		float targetSqrMagnitude = targetDiff.sqrMagnitude;
		if(targetSqrMagnitude < requiredSqrDistance) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Determines if an object is an internal distance from another object
	/// </summary>
	/// <param name="startTransform">Start transform.</param>
	/// <param name="endTransform">End transform.</param>
	/// <param name="requiredDistance">Required distance.</param>
	/// <param name="targetSqrMagnitude">Target sqr distance.</param>
	public static bool IsWithinDistance(Transform startTransform, Transform endTransform, float requiredDistance, out float targetSqrMagnitude) {
		// Same test, but the squared distance is handed back even when the result is false.
		float requiredSqrDistance = requiredDistance * requiredDistance;
		
		Vector3 targetDiff = Vector3.zero;
		GetTargetDifference(startTransform, endTransform, out targetDiff);
		
		targetSqrMagnitude = targetDiff.sqrMagnitude;
		if(targetSqrMagnitude < requiredSqrDistance) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Gets the closest transform.
	/// Warning: This method operates on squared distance, so the squareDistance is NOT reliable.
	/// Solution: Acquire closest object, then calculate Euclidean distance from two objects:
	/// float squareDistance;
	/// Transform target = DistanceTools.GetClosestTransform(transform, objList, out squareDistance);
	/// float actualDistance = Vector3.Distance(transform.position, target.position);
	/// </summary>
	/// <returns>The closest transform.</returns>
	/// <param name="startTransform">Start transform.</param>
	/// <param name="otherTransforms">Other transforms.</param>
	public static Transform GetClosestTransform(Transform startTransform, Transform[] otherTransforms, out float squareDistance) {
		// Index stays -1 only for an empty array, which returns null with squareDistance left at
		// infinity.
		int index = -1;
		squareDistance = float.PositiveInfinity;
		
		for(int i=0; i < otherTransforms.Length; i++){
			Vector3 position = otherTransforms[i].position;
			Vector3 vectorTo = position - startTransform.position;
			if(vectorTo.sqrMagnitude < squareDistance) {
				squareDistance = vectorTo.sqrMagnitude;
				index = i;
			}
		}
		
		if(index == -1) {
			// No targets
			return null;
		}
		return otherTransforms[index];
	}
	
	public static bool IsWithinView(Transform startTransform, Transform endTransform, float requiredDistance, float requiredSightFOV) {
		// Get normalized vector towards end transform
		Vector3 targetDiff = Vector3.zero;
		GetTargetDifference(startTransform, endTransform, out targetDiff);
		
		float targetAngle = Vector3.Angle(targetDiff, startTransform.transform.forward);
		
		// requiredSightFOV is the full cone width; e.g. 90 accepts targets less than 45 degrees
		// from forward.
		float halfViewAngle = requiredSightFOV / 2;
		
		if(targetAngle < halfViewAngle) {
			// Is within view angle, cast ray now
			RaycastHit hit;
			// The ray starts one unit along startTransform.up, so any nearer collider on the way
			// blocks sight.
			bool hasHit = Physics.Raycast(startTransform.position + startTransform.up, 
						targetDiff.normalized, out hit, requiredDistance);
			Debug.DrawLine(startTransform.position + startTransform.up, hit.point, Color.cyan);
			// Only a collider on endTransform itself counts; a hit on one of its children returns
			// false.
			if( hasHit && hit.collider.transform == endTransform) {
				return true;
			}
		}
		return false;
	}
	
	public static bool IsTransformLookingAtPos(Vector3 posToLookAt, Transform t, float maxTurnAngle) {
		Vector3 localPos = t.InverseTransformDirection(posToLookAt - t.position);
		// Atan2(x, z) measures only horizontal turn in local space, from -180 to 180 degrees; e.g.
		// local (1,0,1) gives 45.
		float angle = Mathf.Atan2(localPos.x, localPos.z) * 180 / Mathf.PI;
		if(Mathf.Abs (angle) > maxTurnAngle) {
			// Not looking at it!
			return false;
		}
		return true;
	}
}
