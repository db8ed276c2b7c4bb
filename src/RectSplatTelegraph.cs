/*
 * Draws a rectangular indicator reaching out from this object and tests hits with a rotated box
 * overlap. direction orients the transform. range stores half the length and shifts the base
 * projector back by that half. initData sets range, a narrowed width and the box half-extents that
 * FindInRange depends on.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Werewolf.StatusIndicators;
using Werewolf.StatusIndicators.Services;
using Werewolf.StatusIndicators.Components;

public class RectSplatTelegraph : SplatTelegraph
{
    private Vector3 m_extents;
    private float m_halfWidth;
    private Vector2 m_direction;
    public Projector baseProjector;
    
    private Vector3 m_rotationVector = Vector3.zero;
    public ShaderPropValue shaderFillValue = new ShaderPropValue("_Fill", 0.5);
    
    public override ScalingType scaling
    {
        get
        {
            return ScalingType.LengthOnly;
        }
    }

    public override Vector2 direction
    {
        get
        {
            // Returned normalised, although the raw value set is what orients the transform.
            return m_direction.normalized;
        }
        set
        {
            m_direction = value;
            // Direction (x,y) becomes forward (y,0,-x); for example, (1,0) gives forward (0,0,-1).
            m_rotationVector.x = m_direction.y;
            m_rotationVector.z = -m_direction.x;
            this.transform.forward = m_rotationVector;
        }
    }

    public override float range
    {
        set
        {
            // Example: value 10 stores 5 and moves the base projector to local x -5, keeping its
            // local y.
            m_range = value * 0.5f;
            this.m_cahcedLocalPosition.x = -value * 0.5f;
            if (baseProjector != null)
            {
                this.m_cahcedLocalPosition.y = baseProjector.transform.localPosition.y;
                baseProjector.transform.localPosition = this.m_cahcedLocalPosition;
            }
            shaderFillValue.value = progress;
            SetShaderValue(shaderFillValue);
            OnValueChanged();
        }
    }

    public override SkillInitDTO initData
    {
        set
        {
            range = value.range;
            // Width is narrowed to 0.8 and the box half-depth is 1.2 times half of that: width 10
            // gives 8, then half 4, then extent 4.8.
            width = value.width * 0.8f;
            m_halfWidth = width * 0.5f;
            // Extents are set only here, so FindInRange needs initData to have run first.
            m_extents.x = range;
            m_extents.y = verticalAcceptableDifference;
            m_extents.z = m_halfWidth * 1.2f;
        }
    }

    private void OnValidate()
    {
        OnValueChanged();
        UpdateProjectorMaterialPairs();
    }

    public override int FindInRange(Collider[] results)
    {
        // The box is centred range units along -transform.right and rotated with the transform;
        // hits go straight into results with no extra height filter.
        return Physics.OverlapBoxNonAlloc(transform.position + (-transform.right * range), m_extents, results, transform.rotation, 512);
    }

    public override int Compare(Collider x, Collider y)
    {
        // Close to the impact point = closer
        float sqrMagnitude1 = (transform.position - x.transform.position).sqrMagnitude;

        return sqrMagnitude1.CompareTo((this.transform.position - y.transform.position).sqrMagnitude);
    }
}
