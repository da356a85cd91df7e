// Stand-in of Unity 5.4's UnityEngine.NavMeshAgent for this project: moves straight toward its destination each frame.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasTarget;
        float remaining;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public Vector3 desiredVelocity { get; private set; }
        public Vector3 velocity { get; set; }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasTarget = true;
            remaining = Vector3.Distance(transform.position, target);
            return true;
        }

        public void Stop() => isStopped = true;

        internal override void EngineUpdate()
        {
            if (!hasTarget) { desiredVelocity = velocity = Vector3.zero; return; }
            Vector3 pos = transform.position, d = target - pos;
            float dist = d.magnitude;
            remaining = dist;
            if (dist <= stoppingDistance || dist < 1e-4f) { desiredVelocity = velocity = Vector3.zero; return; }
            Vector3 dir = d / dist;
            desiredVelocity = dir * speed;
            if (isStopped || Time.deltaTime <= 0f) { velocity = Vector3.zero; return; }
            float step = Mathf.Min(speed * Time.deltaTime, dist - stoppingDistance);
            velocity = desiredVelocity;
            if (updatePosition) transform.position = pos + dir * step;
            if (updateRotation && (dir.x != 0f || dir.z != 0f)) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
            remaining = dist - step;
            if (remaining <= stoppingDistance + 1e-4f) desiredVelocity = velocity = Vector3.zero;
        }
    }
}
