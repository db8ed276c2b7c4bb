// Stand-in for UnityEngine.Animator and its companions (Unity engine), for running without Unity: parameters
// are kept by hash and read back; no animation plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int shortNameHash;
    }

    public class RuntimeAnimatorController : Object { }

    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> m_floats = new();
        readonly Dictionary<int, int> m_ints = new();
        readonly Dictionary<int, bool> m_bools = new();
        readonly HashSet<int> m_triggers = new();

        /// <summary>Stand-in only: what GetCurrentAnimatorStateInfo returns; the host sets it.</summary>
        public AnimatorStateInfo currentStateInfo;

        public bool applyRootMotion { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Vector3 lookAtPosition { get; private set; }
        public float lookAtWeight { get; private set; }

        /// <summary>FNV-1a of the name: the same in every run.</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => currentStateInfo;
        public void SetFloat(int id, float value) => m_floats[id] = value;
        public float GetFloat(int id) => m_floats.TryGetValue(id, out float v) ? v : 0f;
        public void SetInteger(int id, int value) => m_ints[id] = value;
        public int GetInteger(int id) => m_ints.TryGetValue(id, out int v) ? v : 0;
        public void SetBool(int id, bool value) => m_bools[id] = value;
        public void SetTrigger(int id) => m_triggers.Add(id);
        public void ResetTrigger(int id) => m_triggers.Remove(id);
        /// <summary>Stand-in only: whether the trigger is set and not reset.</summary>
        public void SetLookAtPosition(Vector3 lookAtPosition) => this.lookAtPosition = lookAtPosition;
        public void SetLookAtWeight(float weight) => lookAtWeight = weight;
    }
}
