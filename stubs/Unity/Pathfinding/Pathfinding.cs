// Stand-in for the A* Pathfinding Project (Seeker, NNConstraint, NNInfo, global AstarPath), for running without Unity.
using Pathfinding;
using UnityEngine;

namespace Pathfinding
{
    public class NNConstraint
    {
        public static NNConstraint Default { get { return new NNConstraint(); } }
    }

    public struct NNInfo
    {
        public Vector3 position;
    }

    public class Seeker : MonoBehaviour
    {
        public void CancelCurrentPathRequest(bool pool = true) { }
    }
}

/// <summary>No graph: every point is its own nearest walkable node. active is the last awoken.</summary>
public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    void Awake() { active = this; }

    public NNInfo GetNearest(Vector3 position, NNConstraint constraint)
    {
        return new NNInfo { position = position };
    }
}
