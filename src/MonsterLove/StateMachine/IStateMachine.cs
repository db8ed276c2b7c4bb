/*
 * Defines transition modes and a read-only state machine view: owning component, current mapping
 * and transition flag.
 */
using UnityEngine;

namespace MonsterLove.StateMachine
{
    public enum StateTransition
    {
        Safe,
        Overwrite
    }

    public interface IStateMachine
    {
        MonoBehaviour Component { get; }
        StateMapping CurrentStateMap { get; }
        bool IsInTransition { get; }
    }
}
