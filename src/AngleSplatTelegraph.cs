/*
 * Draws a cone-shaped indicator whose opening angle drives a shader expand value and two border
 * projectors. initData stores the range and the target angle. Turning it on tweens the angle open
 * over 0.4 s, and turning it off kills the tween and collapses the angle to 1. OnValueChanged
 * resizes the projectors, pushes colours and progress to the shaders and reapplies the angle. Hits
 * are found in a sphere and filtered by height and by angle from forward. Targets inside the
 * filled progress radius sort first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using Werewolf.StatusIndicators;
using Werewolf.StatusIndicators.Services;
using Werewolf.StatusIndicators.Components;

public class AngleSplatTelegraph : SplatTelegraph
{
    /// <summary>
    /// Shader property that receives the opening as a fraction of a full turn.
    /// </summary>
    protected const string EXPAND_PROPERTY = "_Expand";

    /// <summary>
    /// Scratch values reused by Compare and FindInRange instead of locals; no result depends on
    /// what a previous call left in them.
    /// </summary>
    private float m_cachedRange1;
    private float m_cachedRange2;
    private float m_angle1;
    private float m_angle2;
    private float m_targetAngle;
    private bool m_isInFirstArea1;
    private bool m_isInFirstArea2;
    private Vector3 m_cahcedDir1;
    private Vector3 m_cahcedDir2;
    private Vector3 m_targetDir;
    private Vector3 m_direction;
    private Vector3 m_rotationVector;
    
    public Projector leftBorder;
    public Projector rightBorder;
    
    public Color baseColor = Color.white;
    public Color fillColor = Color.white;
    
    public ShaderPropValue shaderMainColorValue = new ShaderPropValue("_MainColor", Color.white);
    public ShaderPropValue shaderFillColorValue = new ShaderPropValue("_FillColor", Color.white);
    public ShaderPropValue shaderFillValue = new ShaderPropValue("_Fill", 0.5);
    
    
    /// <summary>
    /// Current opening in degrees, moved by the tween.
    /// </summary>
    [SerializeField]
    [Range(0, 360)]
    private float _angle;
    /// <summary>
    /// Target opening from initData; hit tests use it, not the animated value.
    /// </summary>
    private float m_angleFromInit;

    private Tween startAnimation;

    public override ScalingType scaling
    {
        get
        {
            return ScalingType.LengthAndHeight;
        }
    }
    
    public float currentAngle
    {
        get
        {
            return _angle;
        }
        set
        {
            _angle = value;
            SetAngle(value);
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
            base.active = value;
            if (value)
            {
                // Tweens from whatever angle is current to the target, easing out exponentially.
                startAnimation = DOTween.To(()=> currentAngle, x => currentAngle = x, m_angleFromInit, 0.4f).SetEase(Ease.OutExpo);
            }
            else
            {
                if (startAnimation != null) startAnimation.Kill();
                // Collapses to one degree; the next activation tweens open from there.
                currentAngle = 1;
            }
        }
    }
    
    public override void OnValueChanged()
    {
        // Projector length is 1.3 times range, so the drawn cone extends past the hit radius.
        ProjectorScaler.Resize(projectors, scaling, m_range * 1.3f, m_width); //1.3: save projector
        shaderMainColorValue.value = baseColor;
        shaderFillValue.value = progress;
        shaderFillColorValue.value = fillColor;
        SetShaderValue(shaderMainColorValue, shaderFillColorValue, shaderFillValue);
        SetAngle(currentAngle);
        UpdateProjectorMaterialPairs();
    }

    private void SetAngle(float angle)
    {
        // Reads the stored _angle, which the currentAngle setter updates first; 90 degrees gives
        // 0.25, and anything above 360 clamps to 1.
        SetShaderFloat(EXPAND_PROPERTY, Mathf.Clamp01(_angle / 360));

        if (leftBorder != null)
            leftBorder.transform.localEulerAngles = new Vector3(90, 0, (angle+2) / 2); //2 save angle
        if (rightBorder != null)
            rightBorder.transform.localEulerAngles = new Vector3(90, 0, (-angle+2) / 2);
    }
    
    private void OnValidate()
    {
        OnValueChanged();
    }
    

    public override SkillInitDTO initData
    {
        set
        {
            this.range = value.range;
            m_angleFromInit = value.angle;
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
            // Direction (x,y) becomes transform.right (y,0,-x), which leaves forward along world
            // (x,0,y); for example, (0,1) sets right to +X and forward to +Z.
            this.m_rotationVector.x = this.m_direction.y;
            this.m_rotationVector.z = -this.m_direction.x;
            this.transform.right = this.m_rotationVector;
        }
    }

    public override int FindInRange(Collider[] results)
    {
        if (m_tmpResults == null || m_tmpResults.Length != results.Length)
        {
            m_tmpResults = new Collider[results.Length];
        }
        
        foundLength = Physics.OverlapSphereNonAlloc(transform.position, range, m_tmpResults, 512);
        
        nextInRange = 0;
        for (int i = 0; i < foundLength; i++)
        {
            m_cachedInRangeObjectPosition = m_tmpResults[i].transform.position;
            // A height difference exactly equal to the tolerance is kept here.
            if (Mathf.Abs(transform.position.y - m_cachedInRangeObjectPosition.y) > verticalAcceptableDifference)
                continue;
            
            // Flattens the target to this object's height so the angle is measured in the ground
            // plane only.
            m_cachedInRangeObjectPosition.y = transform.position.y;
            m_targetDir = m_cachedInRangeObjectPosition - transform.position;
            // Angle from forward in degrees, 0 to 180. It is tested against half of m_angleFromInit,
            // the opening on each side, so hits ignore the opening tween.
            m_targetAngle = Vector3.Angle(m_targetDir.normalized, transform.forward);
            if (m_targetAngle < m_angleFromInit / 2)
            {
                results[nextInRange] = m_tmpResults[i];
                nextInRange++;
            }
        }
        return nextInRange;
    }
    
    public override int Compare(Collider x, Collider y)
    {
        // A target counts as inside the filled area when distance divided by range is at most
        // progress: with range 10 and progress 0.5, a target at 4 is inside and one at 6 is not.
        m_cachedRange1 = Vector3.Distance(transform.position, x.transform.position);
        m_cachedRange2 = Vector3.Distance(transform.position, y.transform.position);
        m_isInFirstArea1 = (m_cachedRange1 / range) <= progress;
        m_isInFirstArea2 = (m_cachedRange2 / range) <= progress;
        
        m_cahcedDir1 = x.transform.position - transform.position;
        m_cahcedDir1.y = 0f;
        m_cahcedDir1.Normalize();
        m_angle1 = Vector3.Angle(m_cahcedDir1, -transform.right);
        m_cahcedDir2 = y.transform.position - transform.position;
        m_cahcedDir2.y = 0f;
        m_cahcedDir2.Normalize();
        m_angle2 = Vector3.Angle(m_cahcedDir2, -transform.right);

        // Both inside sort nearest first, both outside sort by smaller angle to -transform.right,
        // and in a mixed pair the inside target comes first.
        if (m_isInFirstArea1 && m_isInFirstArea2)
        {
            return m_cachedRange1.CompareTo(m_cachedRange2);
        }

        if (!m_isInFirstArea1 && !m_isInFirstArea2)
        {
            return m_angle1.CompareTo(m_angle2);
        }
        
        return (m_isInFirstArea1 ? -1 : 1);
        
    }
}
