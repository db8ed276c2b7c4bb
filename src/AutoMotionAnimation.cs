/*
 * Estimates the object's speed from its frame-to-frame movement and writes it to the Animator's
 * Motion parameter. While isStuned is set, Motion is forced to -1 instead.
 */
using UnityEngine;

public class AutoMotionAnimation : MonoBehaviour
{
    public bool isStuned;
    

    /// <summary>
    /// Hidden in the Inspector, so it has to be assigned from code. Until then, targetSpeed only
    /// stores the value.
    /// </summary>
    [HideInInspector]
    public Animator animator;

    float m_targetSpeed = 0.0f;
    public float targetSpeed
    {
        get
        {
            return m_targetSpeed;
        }
        private set
        {
            m_targetSpeed = value;
            if (animator != null)
            {
                animator.SetFloat(AnimationParamsID.motion, m_targetSpeed);
            }
        }
    }

    Vector3 m_currentPosition = Vector3.zero;
    Vector3 m_lastPosition = Vector3.zero;

    AverageFloat averagespeed = new AverageFloat(10);

    void Update () {
        if (isStuned) {
            targetSpeed = -1;
            return;
        }

        m_currentPosition = transform.position;

        float speed = (m_currentPosition-m_lastPosition).magnitude;
        // Distance over deltaTime gives units per second, smoothed by an AverageFloat built with
        // 10. An average of 15 or more leaves targetSpeed at its previous value.
        averagespeed.AddData(speed / Time.deltaTime);

        if (averagespeed.average < 15) {
           targetSpeed = averagespeed.average;
        }

        m_lastPosition = m_currentPosition;
    }
}
