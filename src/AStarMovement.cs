/*
 * Moves a character over the A* Pathfinding graph instead of in free space. Each input direction
 * becomes a step toward the graph point nearest to a probe just ahead of the character, which
 * keeps it on walkable area. Facing is eased toward the input direction with a per-frame slerp.
 */
using Pathfinding;
using UnityEngine;

public class AStarMovement : Movement
{
    [SerializeField]
    float minSpeed = 1f;

    [SerializeField]
    float maxSpeed = 6f;

    [SerializeField]
    float rotationSpeed = 10f;

    [Tooltip("Point which will be used to check the point on navmesh.")]
    [SerializeField]
    float lookAheadPiont = 0.2f;
    [Tooltip("distance from whitch position will be applied")]
    float distanceToPointIgnore = 0.05f;


    Quaternion identity = Quaternion.identity;

    Vector3 targetPosition;

    Vector3 targetDirection;

    NNInfo info;

    AstarPath _starPath;
    AstarPath starPath
    {
        get
        {
            if (_starPath == null)
            {
                _starPath = AstarPath.active;
            }
            return _starPath;
        }
    }


    public override void ApplyMove(Vector3 direction)
    {
        normalizedDirection = direction.normalized;
        magnitudeDirection = direction.magnitude;
        // Below the speed threshold the call does nothing, not even rotate. With maxSpeed 6 and
        // minSpeed 1, the input magnitude must exceed about 0.167.
        if ((magnitudeDirection * maxSpeed) > minSpeed)
        {
            ApplyRotation(normalizedDirection);
            // The probe sits lookAheadPiont units along the input, and GetNearest snaps it to the
            // closest graph position, which near an edge can point away from the raw input.
            info = AstarPath.active.GetNearest(transform.position + normalizedDirection * lookAheadPiont, NNConstraint.Default);
            // If the snapped point is within distanceToPointIgnore (0.05) of the current position,
            // the step is skipped, so a near-zero vector is never normalized.
            if ((Vector3.Distance(transform.position, info.position) < distanceToPointIgnore))
            { return;}
            targetDirection = (info.position - transform.position).normalized;
            // Step length is magnitude times maxSpeed per second along the snapped direction. For
            // example, full input at 6 moves 0.1 per frame at 60 fps.
            transform.position = transform.position + targetDirection * magnitudeDirection * Time.deltaTime * maxSpeed;

        }
    }

    Vector3 normalizedDirection;
    float magnitudeDirection;
    public override void ApplyRotation(Vector3 direction)
    {
        Quaternion targetRotation = direction != Vector3.zero ? Quaternion.LookRotation(direction) : identity;
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed);
    }
}
