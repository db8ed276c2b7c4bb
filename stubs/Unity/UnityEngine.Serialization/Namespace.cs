// Stand-in for the UnityEngine.Serialization namespace (Unity engine), for running without Unity: src only imports it.
namespace UnityEngine.Serialization
{
    internal static class NamespacePlaceholder { }
}
