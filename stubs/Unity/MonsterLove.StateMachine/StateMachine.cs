// Stand-in for MonsterLove.StateMachine (MonsterLove state machine package: StateMachine<T>, StateMapping), for running without Unity.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MonsterLove.StateMachine
{
    /// <summary>A state's <State>_Enter and <State>_Exit methods, when the component has them.</summary>
    public class StateMapping
    {
        public object state;
        public Action EnterCall;
        public Action ExitCall;
    }

    /// <summary>
    /// ChangeState calls <Old>_Exit then <New>_Enter, found by name on the component whatever their
    /// access; changing to the current state does nothing.
    /// </summary>
    public class StateMachine<T> where T : struct, Enum
    {
        readonly Dictionary<T, StateMapping> m_Mappings = new Dictionary<T, StateMapping>();
        StateMapping m_Current;

        StateMachine(MonoBehaviour component)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (T value in Enum.GetValues(typeof(T)))
                m_Mappings[value] = new StateMapping
                {
                    state = value,
                    EnterCall = Find(component, component.GetType().GetMethod(value + "_Enter", flags, null, Type.EmptyTypes, null)),
                    ExitCall = Find(component, component.GetType().GetMethod(value + "_Exit", flags, null, Type.EmptyTypes, null)),
                };
        }

        static Action Find(MonoBehaviour component, MethodInfo method)
        {
            return method == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), component, method);
        }

        public T State { get { return (T)m_Current.state; } }

        public static StateMachine<T> Initialize(MonoBehaviour component, T startState)
        {
            var machine = new StateMachine<T>(component);
            machine.ChangeState(startState);
            return machine;
        }

        public void ChangeState(T newState)
        {
            var next = m_Mappings[newState];
            if (next == m_Current) return;
            m_Current?.ExitCall?.Invoke();
            m_Current = next;
            m_Current.EnterCall?.Invoke();
        }
    }
}
