using System;
using System.Collections.Generic;
using UnityEngine;
using Werewolf.StatusIndicators;
using Werewolf.StatusIndicators.Services;

/// <summary>
/// Skill indicator drawn by the projectors under it. range and width size the projectors, progress
/// is the fill, active shows and hides it. FindInRange collects the targets it covers and Compare
/// sorts them, best first.
/// </summary>
public abstract class SplatTelegraph : MonoBehaviour, IComparer<Collider>
{
    [SerializeField]
    protected float m_range = 5f;
    [SerializeField]
    protected float m_width = 5f;

    [Range(0, 1)]
    public float progress;

    [Tooltip("Largest height difference at which a collider still counts as in range.")]
    public float verticalAcceptableDifference = 2f;

    /// <summary>
    /// Scratch state of FindInRange, kept to avoid allocations.
    /// </summary>
    protected Collider[] m_tmpResults;
    protected int foundLength;
    protected int nextInRange;
    protected Vector3 m_cachedInRangeObjectPosition;
    protected Vector3 m_cahcedLocalPosition;

    private Projector[] _projectors;
    private List<Material> m_materials;

    protected Projector[] projectors
    {
        get
        {
            if (_projectors == null)
            {
                _projectors = GetComponentsInChildren<Projector>();
            }
            return _projectors;
        }
    }

    public abstract ScalingType scaling { get; }

    public abstract Vector2 direction { get; set; }

    /// <summary>
    /// Sizes the telegraph from the skill data sent by the server.
    /// </summary>
    public abstract SkillInitDTO initData { set; }

    public abstract int FindInRange(Collider[] results);

    public abstract int Compare(Collider x, Collider y);

    public virtual float range
    {
        get { return m_range; }
        set
        {
            m_range = value;
            OnValueChanged();
        }
    }

    public float width
    {
        get { return m_width; }
        set
        {
            m_width = value;
            OnValueChanged();
        }
    }

    public virtual bool active
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public virtual void OnValueChanged()
    {
        ProjectorScaler.Resize(projectors, scaling, m_range, m_width);
    }

    /// <summary>
    /// Collects the projectors under this object again, with the materials the SetShader methods
    /// write to.
    /// </summary>
    protected void UpdateProjectorMaterialPairs()
    {
        _projectors = null;
        m_materials = new List<Material>();
        for (int i = 0; i < projectors.Length; ++i)
        {
            if (projectors[i].material != null)
            {
                m_materials.Add(projectors[i].material);
            }
        }
    }

    protected void SetShaderFloat(string property, float value)
    {
        if (m_materials == null)
        {
            UpdateProjectorMaterialPairs();
        }
        int id = Shader.PropertyToID(property);
        for (int i = 0; i < m_materials.Count; ++i)
        {
            m_materials[i].SetFloat(id, value);
        }
    }

    /// <summary>
    /// Colour values are set as colours, anything else as a float.
    /// </summary>
    protected void SetShaderValue(params ShaderPropValue[] values)
    {
        for (int i = 0; i < values.Length; ++i)
        {
            if (values[i].value is Color color)
            {
                if (m_materials == null)
                {
                    UpdateProjectorMaterialPairs();
                }
                int id = Shader.PropertyToID(values[i].name);
                for (int j = 0; j < m_materials.Count; ++j)
                {
                    m_materials[j].SetColor(id, color);
                }
            }
            else
            {
                SetShaderFloat(values[i].name, Convert.ToSingle(values[i].value));
            }
        }
    }
}
