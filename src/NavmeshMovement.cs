/*
 * Treats ApplyMove's vector as a destination for a NavMeshAgent, which is added to the object on
 * first access.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavmeshMovement : Movement
{
    NavMeshAgent _navmeshAgent;
    NavMeshAgent navmeshAgent
    {
        get
        {
            if (_navmeshAgent == null)
            {
                _navmeshAgent = gameObject.AddComponent<NavMeshAgent>();
            }
            return _navmeshAgent;
        }
    }

    public override void ApplyMove(Vector3 targetPosition)
    {
        // Destinations are dropped until the agent stands on a NavMesh.
        if (navmeshAgent.isOnNavMesh)
        {
            navmeshAgent.SetDestination(targetPosition);
        }
    }

    public override void ApplyRotation(Vector3 rotation)
    {
    }
}
