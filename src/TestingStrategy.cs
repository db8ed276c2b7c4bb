/*
 * Network movement strategy that tweens linearly to each received position over the running
 * average of the gap between updates, so arrival roughly coincides with the next update.
 * UpdateMovement does nothing because the tween moves the transform.
 */
using DG.Tweening;
using UnityEngine;

public class TestingStrategy : INetworkMovementStrategy
{
    Tween m_positionTween;

    Transform m_transform;

    Vector3 m_latestCorrectPos;
    Vector3 m_onUpdatePos;

    float m_fraction;
    float m_currentReceivedTime;
    float m_lastReceivedTime;

    float teleportDistance = 3;
    AverageFloat m_average = new AverageFloat(10);

    public TestingStrategy(Transform transform)
    {
        m_transform = transform;
    }

    public void Move(Vector3 position)
    {
        m_latestCorrectPos = position;
        m_currentReceivedTime = Time.time - m_lastReceivedTime;
        // The first call only records its time, since there is no earlier update to measure from.
        if (m_currentReceivedTime > 0 && m_lastReceivedTime > 0)
        {
            m_average.AddData(m_currentReceivedTime);
        }

        

        m_lastReceivedTime = Time.time;
        if(m_positionTween != null)
        {
            TweenExtensions.Kill(m_positionTween);
        }
        // Each new position kills the running tween and starts a fresh one from wherever the
        // transform is now.
        m_positionTween = m_transform.DOMove(position, m_average.average).SetEase(Ease.Linear);
    }

    public void UpdateMovement()
    {
    }

    void Lerpish()
    {
        float distance = Vector3.Distance(m_latestCorrectPos, m_transform.position);
        float lerpAmount = 1 - distance / teleportDistance;
        Logger.Log(m_average.average, lerpAmount);
        if (distance > teleportDistance)
        {
            m_transform.position = m_latestCorrectPos;
        }
        else
        {
            m_transform.position = Vector3.Lerp(m_transform.position, m_latestCorrectPos, 0.1f);
        }
    }
}
