/*
 * Applies network-sent positions and rotations to a remote character. Positions go through a
 * swappable strategy (lerp, tween or test) created lazily from movementType. Update rebuilds the
 * strategy when that field changes, then calls its UpdateMovement each frame. Rotation is tweened
 * on yaw only.
 */
using DG.Tweening;
using UnityEngine;
using DG.Tweening.Plugins.Core.PathCore;

public class NetworkMovement : Movement
{
    Vector3 last_position;

    [SerializeField]
    bool useDebugDraw = false;

    public float rotationTweenDuration = 0.06f;

    public NetworkMovementType movementType;

    Tween m_rotationTween;
    Vector3 m_cachedRotation;

    NetworkMovementType m_lastUsedMovementType;

    INetworkMovementStrategy m_movementStrategy;

    public INetworkMovementStrategy movementStrategy
    {
        get
        {
            if (m_movementStrategy == null)
            {
                m_movementStrategy = GetStrategy(movementType);
            }
            return m_movementStrategy;
        }
        private set
        {
            m_movementStrategy = value;
        }
    }

    public override void ApplyMove(Vector3 position)
    {
        movementStrategy.Move(position);

        if (useDebugDraw)
        {
            Debug.DrawLine(position + Vector3.down * 0.5f, position + Vector3.up * 0.5f, Color.blue, 4f);
            Debug.DrawLine(last_position, position, Color.blue, 4f);

            // last_position is only updated while debug drawing is on.
            last_position = position;
        }
    }

    public override void ApplyRotation(Vector3 rotation)
    {
        if(m_rotationTween != null)
        {
            // The previous rotation tween is killed so two tweens never drive the rotation at
            // once.
            TweenExtensions.Kill(m_rotationTween);
        }

        m_cachedRotation = transform.eulerAngles;
        // Only yaw comes from the incoming vector; pitch and roll keep their current values.
        m_cachedRotation.y = rotation.y;

            // check angle diference
        float tweenTime = rotationTweenDuration;

        // Turns over 90 degrees snap with a zero-length tween. For example, from 10° to 200° is a
        // 170° difference and snaps, while smaller turns ease over rotationTweenDuration.
        if (Mathf.Abs(Mathf.DeltaAngle(transform.rotation.eulerAngles.y, rotation.y)) > 90)
        {
            tweenTime = 0;
        }
        m_rotationTween = transform.DORotate(m_cachedRotation, tweenTime);
    }

    void Update()
    {
        // m_lastUsedMovementType defaults to Lerp, so any other type makes the first Update build
        // a fresh strategy even if the getter already made one.
        if(movementType != m_lastUsedMovementType)
        {
            movementStrategy = GetStrategy(movementType);
            m_lastUsedMovementType = movementType;
        }
        movementStrategy.UpdateMovement();
    }

    INetworkMovementStrategy GetStrategy(NetworkMovementType type)
    {
        switch (type)
        {
            case NetworkMovementType.Lerp:
                return new LerpStrategy(transform);
            case NetworkMovementType.Tween:
                return new TweenStrategy(transform);
            case NetworkMovementType.Test:
                return new TestingStrategy(transform);
            default:
                return null;
        }
    }

    // different strategies for network movement
    public enum NetworkMovementType
    {
        Lerp,
        Tween,
        Test,
    }
}
