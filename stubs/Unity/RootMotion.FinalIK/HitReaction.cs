// Stand-in for RootMotion.FinalIK (Final IK package: HitReaction, FullBodyBipedIK, FullBodyBipedEffector), for running without Unity.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    /// <summary>
    /// This enum has no members here, unlike Final IK's, which names the body, shoulder, thigh,
    /// hand and foot effectors.
    /// </summary>
    public enum FullBodyBipedEffector { }

    [Serializable]
    public class IKMappingBone
    {
        public Transform bone;
    }

    [Serializable]
    public class IKSolverFullBodyBiped
    {
        public IKMappingBone headMapping = new IKMappingBone();
    }

    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    /// <summary>Hits are not animated here.</summary>
    public class HitReaction : MonoBehaviour
    {
        [Serializable]
        public class HitPointEffector
        {
            public Collider collider;
        }

        public FullBodyBipedIK ik;
        public HitPointEffector[] effectorHitPoints = new HitPointEffector[0];

        public void Hit(Collider collider, Vector3 force, Vector3 point) { }
    }
}
