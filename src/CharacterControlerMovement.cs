/*
 * Moves a character through Unity's CharacterController, which handles collision and gravity via
 * SimpleMove, and eases its facing toward the move direction.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CharacterControlerMovement : Movement
{
    Quaternion identity = Quaternion.identity;

    CharacterController _charatcerController;
    CharacterController charatcerController
    {
        get
        {
            if (_charatcerController == null)
            {
                _charatcerController = GetComponent<CharacterController>();
            }
            return _charatcerController;
        }
    }

    public float minSpeed = 1f;
    public float maxSpeed = 6f;
    public float rotationSpeed = 10f;

    public static int animatorMotionID = Animator.StringToHash("Motion");

    public override void ApplyMove(Vector3 direction)
    {
        // Input below the threshold leaves both position and rotation untouched. Velocity scales
        // with input length, so half input at maxSpeed 6 moves at 3 units per second.
        if ((direction.magnitude * maxSpeed) > minSpeed)
        {
            charatcerController.SimpleMove(direction * maxSpeed);
            ApplyRotation(direction);
        }
    }

    public override void ApplyRotation(Vector3 direction)
    {
        Quaternion targetRotation = direction != Vector3.zero ? Quaternion.LookRotation(direction.normalized) : identity;
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed);
    }


    /// <summary>
    /// Editor validation keeps 0 ≤ minSpeed ≤ maxSpeed ≤ 10. minSpeed is clamped first against the
    /// old maxSpeed, then maxSpeed against the new minSpeed.
    /// </summary>
    void OnValidate()
    {
        minSpeed = Mathf.Clamp(minSpeed, 0, maxSpeed < 0 ? 0 : maxSpeed);
        maxSpeed = Mathf.Clamp(maxSpeed, minSpeed < 0 ? 0 : minSpeed, 10);
    }
}
