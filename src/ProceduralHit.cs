/*
 * Routes a hit to Final IK's HitReaction. It picks, among the reaction's effector hit point
 * colliders, the one whose bounds lie closest to the hit position, and applies the force there.
 */
using RootMotion.FinalIK;
using UnityEngine;

public class ProceduralHit : MonoBehaviour
{
    HitReaction m_hitReaction;

    public HitReaction hitReaction
    {
        get
        {
            if(m_hitReaction == null)
            {
                m_hitReaction = GetComponentInChildren<HitReaction>();
            }
            return m_hitReaction;
        }
    }


    public Transform headBone
    {
        get
        {
            return hitReaction.ik.solver.headMapping.bone;
        }
    }


    public void ApplyHitToNearestCollider(Vector3 hitPosition, Vector3 force)
    {
        Collider collider = GetNearestCollider(hitPosition);
        // No collider is found when effectorHitPoints is null or empty, and then nothing is
        // applied.
        if (collider)
        {
            Logger.Log(collider.gameObject.name);
            hitReaction.Hit(collider, force, hitPosition);
        }
    }


    protected Collider GetNearestCollider(Vector3 position)
    {
        Collider nearestCollider = null;
        float distance = float.MaxValue;
        if (hitReaction.effectorHitPoints != null)
        {
            for (int i = 0; i < hitReaction.effectorHitPoints.Length; i++)
            {
                Collider collider = hitReaction.effectorHitPoints[i].collider;
                // Distance is measured to the bounding box, so a point inside it counts as 0. Only
                // a strictly smaller distance replaces the current pick, so the first collider
                // wins ties.
                float colliderDistance = Vector3.Distance(collider.ClosestPointOnBounds(position), position);
                if (distance > colliderDistance)
                {
                    nearestCollider = collider;
                    distance = colliderDistance;
                }
            }
        }
        return nearestCollider;
    }
}
