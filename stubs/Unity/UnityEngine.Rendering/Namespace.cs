// Stand-in for the UnityEngine.Rendering namespace (Unity engine), for running without Unity: src only imports it.
namespace UnityEngine.Rendering
{
    internal static class NamespacePlaceholder { }
}
