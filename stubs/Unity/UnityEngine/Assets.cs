// Stand-in for UnityEngine's asset types (ScriptableObject, Sprite, Mesh, AudioClip, AssetBundleManifest)
// (Unity engine), for running without Unity.
using System.Linq;

namespace UnityEngine
{
    /// <summary>A data asset; created with new (or by the host) and registered with Host.RegisterResource.</summary>
    public class ScriptableObject : Object { }

    public sealed class Sprite : Object { }

    public sealed class Mesh : Object { }

    public sealed class AudioClip : Object { }

    /// <summary>Lists the bundle names it was made with; a variant bundle's name has a ".variant" suffix.</summary>
    public class AssetBundleManifest : Object
    {
        readonly string[] m_bundles;
        public AssetBundleManifest(params string[] bundles) { m_bundles = bundles; }
        public string[] GetAllAssetBundles() => (string[])m_bundles.Clone();
        public string[] GetAllAssetBundlesWithVariant() => m_bundles.Where(b => b.Contains('.')).ToArray();
    }
}
