// Stand-in of Unity's UnityEngine physics API for this project: a ray hits the host's crosshair collider, overlap spheres
// test object positions, other queries report nothing; colliders, rigidbodies and joints are plain holders.
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        // The hit is the host's crosshair collider (if active, enabled and within maxDistance);
        // direction is not traced.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var c = EngineHost.Crosshair;
            if (!c || !c.enabled || !c.gameObject.activeInHierarchy) return false;
            Vector3 point = c.transform.position;
            if (Vector3.Distance(origin, point) > maxDistance) return false;
            hitInfo = new RaycastHit { point = point, collider = c };
            return true;
        }

        /// <summary>
        /// A collider counts here when its transform position lies within radius, whatever its
        /// shape or size; Unity tests against the collider's volume, so a large collider whose
        /// centre is outside the sphere can still be found.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.FindObjects(typeof(Collider)).Cast<Collider>()
                .Where(c => c.enabled && (c.transform.position - position).sqrMagnitude <= radius * radius)
                .ToArray();
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Collider collider { get; internal set; }
    }

    public struct Ray
    {
        Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 origin { get; }
        public Vector3 direction => dir;
    }

    public struct LayerMask
    {
    }

    public enum ForceMode { Impulse }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 position => transform.position;

        /// <summary>
        /// All force methods do nothing here; in Unity they change the rigidbody's motion.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
    }

    public class CharacterJoint : Component
    {
        public bool enableProjection { get; set; }
    }
}
