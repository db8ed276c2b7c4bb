using Talteno.Pooling;
using UnityEngine;

/// <summary>
/// Base of the pooled visual and sound effects. Initialize is called once per spawn.
/// </summary>
public class FXEffect : MonoBehaviour
{
    /// <summary>
    /// True when the effect belongs to the local player.
    /// </summary>
    protected bool m_isMine;
    protected Transform m_owner;

    private PoolMember _poolMember;
    /// <summary>
    /// Null for effects that were not spawned from a pool.
    /// </summary>
    public PoolMember poolMember
    {
        get
        {
            if (_poolMember == null)
            {
                _poolMember = GetComponent<PoolMember>();
            }
            return _poolMember;
        }
    }

    public virtual void Initialize(bool isMine, Transform owner, Transform target = null)
    {
        m_isMine = isMine;
        m_owner = owner;
    }
}
