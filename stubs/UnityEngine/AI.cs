// Stand-in for the Unity engine (not Unity's code): navigation, kept plain. An agent moves straight
// toward its destination at its speed unless stopped; every point is on the NavMesh.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete,
        PathInvalid
    }

    public class NavMeshPath
    {
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// This always succeeds at the source point itself, unlike Unity, which fails when no
        /// NavMesh lies within maxDistance.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public static int GetNavMeshLayerFromName(string layerName)
        {
            return 0;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool isStopped;
        public Vector3 velocity;
        bool hasDestination;
        Vector3 target;

        public Vector3 destination
        {
            get { return hasDestination ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 point)
        {
            target = point;
            hasDestination = true;
            return true;
        }

        public float remainingDistance
        {
            get { return Vector3.Distance(transform.position, destination); }
        }

        public bool pathPending
        {
            get { return false; }
        }

        internal static void Step(float dt)
        {
            foreach (NavMeshAgent agent in Engine.FindAll<NavMeshAgent>())
            {
                // Agents move straight at speed, ignoring acceleration, stoppingDistance and
                // velocity, unlike Unity's agents, which steer along a path.
                if (agent.enabled && agent.hasDestination && !agent.isStopped)
                    agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.target, agent.speed * dt);
            }
        }
    }
}
