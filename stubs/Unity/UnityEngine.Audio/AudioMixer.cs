// Stand-in for UnityEngine.Audio (Unity engine: AudioMixer, AudioMixerGroup), for running without Unity.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>Keeps exposed parameter values by name.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            m_Values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return m_Values.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object { }
}
