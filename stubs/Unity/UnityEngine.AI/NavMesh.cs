// Stand-in for UnityEngine.AI (Unity engine: NavMesh, NavMeshHit, NavMeshAgent), for running without Unity.
namespace UnityEngine.AI
{
    /// <summary>The whole world is walkable: a sample finds the point it was asked about.</summary>
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    /// <summary>Each frame moves its transform straight toward destination by speed * deltaTime.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        Vector3 m_Destination;
        bool m_HasDestination;

        public float speed = 3.5f;
        public bool isOnNavMesh { get { return true; } }

        public Vector3 destination
        {
            get { return m_HasDestination ? m_Destination : transform.position; }
            set { m_Destination = value; m_HasDestination = true; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (!m_HasDestination) return;
            Vector3 toTarget = m_Destination - transform.position;
            float distance = toTarget.magnitude, step = speed * Time.deltaTime;
            if (distance <= step)
            {
                transform.position = m_Destination;
                m_HasDestination = false;
            }
            else
                transform.position = transform.position + toTarget * (step / distance);
        }
    }
}
