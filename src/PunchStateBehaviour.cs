/*
 * Describes punches in animation states. PunchData turns a height band and an incoming side into a
 * local target offset. PunchStateBehaviour, placed on an Animator state, hands its configured data
 * to OnPunchDataChange when the state is entered.
 */
using RootMotion.FinalIK;
using System;
using UnityEngine;
using UnityEngine.Assertions;

[Serializable]
public struct PunchData
{
    public FullBodyBipedEffector effector;
    public PunchFromDirection punchFromDirection;
    public PunchAlignment punchAlignment;

    public Vector3 PunchPosition()
    {
        // Height comes from the alignment (0.3, 0.85 or 1.4), then the direction shifts it by 0.25
        // sideways or vertically. For example, Top from Left gives (-0.25, 1.4, 0) and Middle from
        // Bottom gives (0, 0.6, 0); z stays 0.
        Vector3 punchPosition = Vector3.zero;
        switch (punchAlignment)
        {
            case PunchAlignment.Bottom:
                punchPosition.y += 0.3f;
                break;

            case PunchAlignment.Middle:
                punchPosition.y += 0.85f;
                break;

            case PunchAlignment.Top:
                punchPosition.y += 1.4f;
                break;

            default:
                break;
        }
        float directionOffset = 0.25f;
        switch (punchFromDirection)
        {
            case PunchFromDirection.Left:
                punchPosition.x += -directionOffset;
                break;

            case PunchFromDirection.Right:
                punchPosition.x += directionOffset;
                break;
            case PunchFromDirection.Bottom:
                punchPosition.y += -directionOffset;
                break;

            case PunchFromDirection.Top:
                punchPosition.y += directionOffset;
                break;
            default:
                break;
        }
        Logger.Log(punchPosition);

        return punchPosition;
    }
}

public class PunchStateBehaviour : StateMachineBehaviour
{
    public PunchData punchData;
    public Action<PunchData> OnPunchDataChange;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(OnPunchDataChange != null)
            OnPunchDataChange(punchData);
    }


}
