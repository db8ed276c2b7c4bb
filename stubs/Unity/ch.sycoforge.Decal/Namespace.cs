// Stand-in for the ch.sycoforge.Decal namespace (Easy Decal package), for running without Unity: src only imports it.
namespace ch.sycoforge.Decal
{
    internal static class NamespacePlaceholder { }
}
