using UnityEngine;

public class LerpStrategy : INetworkMovementStrategy
{
    Transform m_transform;

    Vector3 m_latestCorrectPos;
    Vector3 m_lerpStartPos;

    float m_fraction;
    float m_currentReceivedTime;
    float m_lastReceivedTime;
    AverageFloat m_average = new AverageFloat(15);

    public LerpStrategy(Transform transform)
    {
        m_transform = transform;
    }

    public void Move(Vector3 position)
    {
        // Corrections more than 3 units away teleport instead of sliding.
        if (Vector3.Distance(position, m_transform.position) > 3)
        {
            m_transform.position = position;
        }

        m_latestCorrectPos = position;
        m_lerpStartPos = m_transform.position;
        CalculateAverageTime();
        m_fraction = 0;
    }

    void CalculateAverageTime()
    {
        // Interval between updates; a repeat within one frame gives 0 and is left out of the
        // average, as is the first update, which has no previous one.
        m_currentReceivedTime = Time.time - m_lastReceivedTime;
        if (m_currentReceivedTime > 0 && m_lastReceivedTime > 0)
        {
            m_average.AddData(m_currentReceivedTime);
        }

        m_lastReceivedTime = Time.time;
    }

    public void UpdateMovement()
    {
        // Fraction reaches 1 after one average interval, e.g. 0.1 s packets at 60 fps take 6
        // frames. Lerp clamps, so it holds at the target after that.
        m_fraction = m_fraction + Time.deltaTime / m_average.average;
        m_transform.position = Vector3.Lerp(m_lerpStartPos, m_latestCorrectPos, m_fraction);
    }
}
