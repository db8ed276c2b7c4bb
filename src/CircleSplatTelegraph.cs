/*
 * Draws a circular indicator centred on this object, with no direction. initData sets the radius,
 * and OnValueChanged adds the progress fill to the base update. Hits are found in a sphere of that
 * radius, filtered by height and sorted nearest first to the centre.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using Werewolf.StatusIndicators;
using Werewolf.StatusIndicators.Services;
using Werewolf.StatusIndicators.Components;

public class CircleSplatTelegraph : SplatTelegraph
{
    private ShaderPropValue m_shaderFillValue = new ShaderPropValue("_Fill", 0.5);

    public override ScalingType scaling
    {
        get
        {
            return ScalingType.LengthAndHeight;
        }
    }
    
    private void OnValidate()
    {
        OnValueChanged();
    }

    public override void OnValueChanged()
    {
        base.OnValueChanged();
        m_shaderFillValue.value = progress;
        SetShaderValue(m_shaderFillValue);
    }


    public override Vector2 direction
    {
        get
        {
            // Always zero; the setter ignores its input.
            return Vector3.zero;
        }
        set
        {
            // No direction
        }
    }


    public override SkillInitDTO initData
    {
        set
        {
            // Logs the incoming data before its range is applied.
            Logger.Log(value);
            this.range = value.range;
        }
    }

    public override int FindInRange(Collider[] results)
    {
        // Reallocated only when the caller's array length changes, so overlap results never exceed
        // what results can hold.
        if (m_tmpResults == null || m_tmpResults.Length != results.Length)
        {
            m_tmpResults = new Collider[results.Length];
        }
        
        foundLength = Physics.OverlapSphereNonAlloc(transform.position, this.range, m_tmpResults, 512);
        
        nextInRange = 0;
        for (int i = 0; i < foundLength; i++)
        {
            m_cachedInRangeObjectPosition = m_tmpResults[i].transform.position;
            // Uses strict less-than, so a height difference equal to the tolerance is excluded.
            if (Mathf.Abs(transform.position.y - m_cachedInRangeObjectPosition.y) < verticalAcceptableDifference)
            {
                results[nextInRange] = m_tmpResults[i];
                nextInRange++;
            }
        }

        return nextInRange;
    }

    public override int Compare(Collider x, Collider y)
    {
        // Close to the impact point = closer
        float sqrMagnitude1 = (transform.position - x.transform.position).sqrMagnitude;
        
        // Squared distances keep the same ordering as real distances without square roots.
        return sqrMagnitude1.CompareTo((transform.position - y.transform.position).sqrMagnitude);
    }
}
