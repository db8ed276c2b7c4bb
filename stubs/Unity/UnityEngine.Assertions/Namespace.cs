// Stand-in for the UnityEngine.Assertions namespace (Unity engine), for running without Unity: src only imports it.
namespace UnityEngine.Assertions
{
    internal static class NamespacePlaceholder { }
}
