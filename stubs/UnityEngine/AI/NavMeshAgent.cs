// Stand-in for UnityEngine.AI.NavMeshAgent: no navigation mesh; each frame (after Update) the agent walks straight to its
// destination at its speed, stops at its stopping distance, turns to face its way (updateRotation) and reports
// remainingDistance, velocity and hasPath.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float stoppingDistance;
        public bool updateRotation = true;
        private Vector3 _destination;

        static NavMeshAgent() => EngineLoop.Updated += StepAll;

        public Vector3 velocity { get; set; }
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        public bool pathPending => false;

        /// <summary>The straight distance to the destination while there is a path, else 0.</summary>
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, _destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            _destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        private static void StepAll()
        {
            foreach (NavMeshAgent agent in Physics.Live<NavMeshAgent>())
                if (agent.enabled) agent.Step(Time.deltaTime);
        }

        private void Step(float dt)
        {
            if (!hasPath || isStopped)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 to = _destination - transform.position;
            float distance = to.magnitude, left = distance - stoppingDistance;
            if (left <= speed * dt)
            {
                velocity = Vector3.zero;
                if (left > 0f) transform.position += to / distance * left;
                if (stoppingDistance <= 0f)
                {
                    transform.position = _destination;
                    hasPath = false;
                }
                return;
            }
            velocity = to / distance * speed;
            transform.position += velocity * dt;
            var flat = new Vector3(to.x, 0f, to.z);
            if (updateRotation && flat != Vector3.zero) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
