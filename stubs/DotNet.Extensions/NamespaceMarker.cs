// Stand-in for DotNet.Extensions: only makes the namespace exist for the `using` lines that import it.
namespace DotNet.Extensions
{
    internal static class NamespaceMarker
    {
    }
}
