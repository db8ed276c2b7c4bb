/*
 * Wanders a NavMeshAgent. Each frame it checks whether five seconds of wall-clock time have passed
 * since the last pick, and if so sends the agent to a random NavMesh point within range.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class RandMover : MonoBehaviour
{
    protected DateTime LastRand;
    public float range = 10.0f;
    protected NavMeshAgent NMA;


    private void Awake()
    {
        LastRand = Now();
        NMA = GetComponent<NavMeshAgent>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Now(-5000) is five seconds ago, so this passes once the last pick is older than that.
        if (LastRand < Now(-5000))
            RandPos();
    }

    protected void RandPos()
    {
        // Reset even when no point is found, so a failed pick also waits five seconds.
        LastRand = Now();
        Vector3 point;
        if (RandomPoint(transform.position, range, out point))
        {
            NMA.destination = point;
        }
    }

    protected DateTime Now()
    {
        return Now(0);
    }

    protected DateTime Now(int ms)
    {
        // Uses local system time, not game time, so pausing or time scale does not slow the picks.
        return System.DateTime.Now.AddMilliseconds(ms);
    }

    public bool RandomPoint(Vector3 center, float range, out Vector3 result)
    {
        // Makes up to 50 tries of a random point in a sphere of the given radius, each snapped to
        // the NavMesh within 1 unit; if all fail it reports false with a zero vector.
        for (int i = 0; i < 50; i++)
        {
            NavMeshHit hit;
            if (NavMesh.SamplePosition(center + Random.insideUnitSphere * range, out hit, 1.0f,
                NavMesh.AllAreas))
            {
                result = hit.position;
                return true;
            }
        }

        result = Vector3.zero;
        return false;
    }
}
