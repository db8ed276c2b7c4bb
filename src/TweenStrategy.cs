/*
 * Network movement strategy that jumps the transform to each received position, then tweens it
 * back from the old position with From(). The character visibly slides from where it was to the
 * new point over a fixed 0.1 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class TweenStrategy : INetworkMovementStrategy
{
    Tween m_positionTween;

    Transform m_transform;

    float m_currentReceivedTime;
    float m_lastReceivedTime;
    float m_tweenTime = 0.1f;
    AverageFloat m_average = new AverageFloat(10);

    public TweenStrategy(Transform transform)
    {
        m_transform = transform;
    }

    public void Move(Vector3 position)
    {
        TweenFrom(position);
    }

    void CalculateAverageTime()
    {
        // Averaged intervals are collected here, but the tween length stays at m_tweenTime.
        m_currentReceivedTime = Time.time - m_lastReceivedTime;
        if (m_currentReceivedTime > 0)
        {
            m_average.AddData(m_currentReceivedTime);
        }

        m_lastReceivedTime = Time.time;
    }

    void TweenTo(Vector3 position)
    {
        if (m_positionTween != null)
        {
            TweenExtensions.Kill(m_positionTween);
        }
        m_positionTween = m_transform.DOMove(position, m_tweenTime).SetEase(Ease.Linear);
    }

    void TweenFrom(Vector3 position)
    {
        Vector3 startPos = m_transform.position;

        if (m_positionTween != null)
        {
            TweenExtensions.Kill(m_positionTween);
        }

        // Setting the position first makes the From tween treat the new point as its end, so the
        // tween starts at startPos and plays toward the received position.
        m_transform.position = position;
        m_positionTween = m_transform.DOMove(startPos, m_tweenTime).From().SetEase(Ease.Linear);
    }

    public void UpdateMovement()
    {
    }
}
