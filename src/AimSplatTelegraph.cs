/*
 * Draws a two-part indicator: a base projector group sized by the inherited range, and a movable
 * aim group sized by its own aim range. Setting direction moves the aim transform out from this
 * object by the base range and lifts it one unit. Turning the indicator on or off first resets the
 * aim transform onto this object. initData sets both radii. Hits are searched around the aim point
 * and sorted by squared distance to it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using Werewolf.StatusIndicators.Services;
using Werewolf.StatusIndicators.Components;

public class AimSplatTelegraph : SplatTelegraph
{
    public Transform baseTransform;
    protected Projector[] _baseProjectors;
    public Transform aimTransform;
    private Projector[] _aimProjectors;

    private Vector3 up = Vector3.up;
    private Vector3 m_rotationVector = Vector3.zero;
    private Vector2 m_direction;
    [SerializeField] protected float m_aimRange;
    private ShaderPropValue m_shaderFillValue = new ShaderPropValue("_Fill", 0.5);

    public override Werewolf.StatusIndicators.ScalingType scaling
    {
        get
        {
            return Werewolf.StatusIndicators.ScalingType.LengthAndHeight;
        }
    }

    /// <summary>
    /// Overrides range to mean the aim radius, so base.range stays the area radius used for the
    /// base projectors and the aim offset.
    /// </summary>
    public override float range
    {
        get
        {
            return m_aimRange;
        }
        set
        {
            m_aimRange = value;
            ProjectorScaler.Resize(aimProjectors, range);
        }
    }

    public override bool active
    {
        get
        {
            return base.active;
        }
        set
        {
            aimTransform.transform.position = this.transform.position;
            base.active = value;
        }
    }

    /// <summary>
    /// Looked up on first access and cached, so child projectors added later are not seen.
    /// </summary>
    protected Projector[] baseProjectors
    {
        get
        {
            if (_baseProjectors == null)
                _baseProjectors = baseTransform.GetComponentsInChildren<Projector>();
            return _baseProjectors;
        }
    }

    protected Projector[] aimProjectors
    {
        get
        {
            if (_aimProjectors == null)
                _aimProjectors = aimTransform.GetComponentsInChildren<Projector>();
            return _aimProjectors;
        }
    }

    public override Vector2 direction
    {
        get
        {
            return this.m_direction;
        }
        set
        {
            this.m_direction = value;
            this.m_rotationVector.x = value.x;
            this.m_rotationVector.z = value.y;
            // Example: direction (1,0) with base range 5 puts the aim point 5 units along world
            // +X, one unit up; a non-unit direction scales this offset by its length.
            this.aimTransform.position = this.transform.position + this.m_rotationVector * base.range;
            this.aimTransform.position = this.aimTransform.position + this.up;
        }
    }

    public override SkillInitDTO initData
    {
        set
        {
            // The area goes to the base radius and range to the aim radius, whose setter also
            // resizes the aim projectors.
            base.range = value.area;
            this.range = value.range;
        }
    }

    
    
    private void OnValidate()
    {
        // Reapplies the serialized aim range so editor edits resize the aim projectors along with
        // the base.
        this.range = this.m_aimRange;
        this.OnValueChanged();
        this.UpdateProjectorMaterialPairs();
    }

    public override void OnValueChanged()
    {
        ProjectorScaler.Resize(baseProjectors, base.range); //resize base AoE
        m_shaderFillValue.value = progress;
        SetShaderValue(m_shaderFillValue);
    }

    public override int FindInRange(Collider[] results)
    {
        // The scratch buffer is reallocated only when the caller's array length changes, so it
        // never holds more hits than results can take.
        if (m_tmpResults == null || m_tmpResults.Length != results.Length)
        {
            m_tmpResults = new Collider[results.Length];
        }
        // Centred on the aim point, not on this object, with the aim radius.
        foundLength = Physics.OverlapSphereNonAlloc(aimTransform.transform.position, this.range, m_tmpResults, 512);
        nextInRange = 0;
        for (int i = 0; i < foundLength; i++)
        {
            m_cachedInRangeObjectPosition = m_tmpResults[i].transform.position;
            // Keeps only colliders whose height is within verticalAcceptableDifference of this
            // object, packed into results from index 0.
            if (Mathf.Abs(transform.position.y - m_cachedInRangeObjectPosition.y) < verticalAcceptableDifference)
            {
                results[nextInRange] = m_tmpResults[i];
                nextInRange++;
            }
        }

        return nextInRange;
    }
    
    public override int Compare(Collider x, Collider y)
    { // Szuka najblizszego do grotu strzału!!!
        float sqrMagnitude1 = (aimTransform.transform.position - x.transform.position).sqrMagnitude;
        return sqrMagnitude1.CompareTo((aimTransform.transform.position - y.transform.position).sqrMagnitude);
    }
    
    
    
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        // Needs at least one projector in each group.
        Gizmos.DrawWireSphere(aimProjectors[0].transform.position, range);
        
        Gizmos.DrawWireSphere(baseProjectors[0].transform.position, base.range);
    }
}
