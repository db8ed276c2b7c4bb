// Stand-in for UnityEngine's rendering types (Material, Shader, Renderer, SkinnedMeshRenderer, TrailRenderer,
// ParticleSystem, Projector, Canvas, CanvasGroup) (Unity engine), for running without Unity: state holders
// that keep what callers set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        internal static readonly Dictionary<int, object> s_globals = new();

        /// <summary>The same id for the same name in every run (Animator.StringToHash's hash).</summary>
        public static int PropertyToID(string name) => Animator.StringToHash(name);
        public static void SetGlobalFloat(string name, float value) => s_globals[PropertyToID(name)] = value;
        public static void SetGlobalVector(string name, Vector4 value) => s_globals[PropertyToID(name)] = value;
    }

    /// <summary>Properties by id; HasProperty is true for the ones set so far (the host seeds them).</summary>
    public class Material : Object
    {
        readonly Dictionary<int, object> m_props = new();
        internal Renderer m_owner;

        public Material(Shader shader) { name = ""; }

        public Material(Material source)
        {
            name = source.name;
            foreach (var p in source.m_props) m_props[p.Key] = p.Value;
        }

        internal override Object CloneSelf() => new Material(this);

        public bool HasProperty(int nameID) => m_props.ContainsKey(nameID);
        public void SetFloat(int nameID, float value) => m_props[nameID] = value;
        public float GetFloat(int nameID) => m_props.TryGetValue(nameID, out object v) && v is float f ? f : 0f;
        public void SetColor(int nameID, Color value) => m_props[nameID] = value;
        public Color GetColor(int nameID) => m_props.TryGetValue(nameID, out object v) && v is Color c ? c : default;
    }

    /// <summary>
    /// materials are this renderer's own: one not yet its own (shared, or copied with a prefab) is replaced by a
    /// copy on first read, as Unity does; a new renderer has one blank material. material is the first.
    /// </summary>
    public class Renderer : Component
    {
        Material[] m_materials;

        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public Material[] materials
        {
            get
            {
                m_materials ??= new[] { new Material((Shader)null) };
                for (int i = 0; i < m_materials.Length; i++)
                    if (m_materials[i] != null && m_materials[i].m_owner != this) m_materials[i] = new Material(m_materials[i]) { m_owner = this };
                return (Material[])m_materials.Clone();
            }
            set => m_materials = (Material[])value.Clone();
        }

        public Material material
        {
            get { Material[] all = materials; return all.Length > 0 ? all[0] : null; }
            set
            {
                if (m_materials == null || m_materials.Length == 0) m_materials = new Material[1];
                m_materials[0] = value;
                if (value != null) value.m_owner = this;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public bool emitting { get; set; } = true;
    }

    /// <summary>Plays for main.duration seconds of game time (times simulationSpeed), then is no longer alive.</summary>
    public class ParticleSystem : Component
    {
        bool m_playing;
        float m_started;
        float m_speed = 1f, m_duration = 1f;

        public struct MainModule
        {
            readonly ParticleSystem m_system;
            internal MainModule(ParticleSystem system) { m_system = system; }
            public float simulationSpeed { get => m_system.m_speed; set => m_system.m_speed = value; }
            public float duration { get => m_system.m_duration; set => m_system.m_duration = value; }
        }

        public MainModule main => new MainModule(this);
        public bool isPlaying => m_playing && (Time.time - m_started) * m_speed < m_duration;

        public void Play()
        {
            m_playing = true;
            m_started = Time.time;
        }

        public void Stop() => m_playing = false;

        public bool IsAlive(bool withChildren)
        {
            if (isPlaying) return true;
            if (withChildren)
                foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
                    if (p != this && p.isPlaying) return true;
            return false;
        }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public float aspectRatio { get; set; } = 1f;
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
