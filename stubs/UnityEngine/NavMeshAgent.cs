// Stand-in of Unity 5.4's UnityEngine.NavMeshAgent for this project: moves straight toward its destination each frame.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasTarget;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public Vector3 desiredVelocity { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasTarget = true;
            return true;
        }

        public void Stop() => isStopped = true;

        /// <summary>
        /// Moves in a straight line at full speed and ignores acceleration and any NavMesh; Unity
        /// plans a path over the NavMesh and accelerates along it.
        /// </summary>
        internal override void EngineUpdate()
        {
            if (!hasTarget) { desiredVelocity = Vector3.zero; return; }
            Vector3 pos = transform.position, d = target - pos;
            float dist = d.magnitude;
            if (dist <= stoppingDistance || dist < 1e-4f) { desiredVelocity = Vector3.zero; return; }
            Vector3 dir = d / dist;
            desiredVelocity = dir * speed;
            if (isStopped || Time.deltaTime <= 0f) return;
            float step = Mathf.Min(speed * Time.deltaTime, dist - stoppingDistance);
            transform.position = pos + dir * step;
            if (dir.x != 0f || dir.z != 0f) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
            if (dist - step <= stoppingDistance + 1e-4f) desiredVelocity = Vector3.zero;
        }
    }
}
