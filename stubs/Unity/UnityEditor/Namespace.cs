// Stand-in for the UnityEditor namespace (Unity editor), for running without Unity: src only imports it.
namespace UnityEditor
{
    internal static class NamespacePlaceholder { }
}
