// Stand-in for Prism 4: the Microsoft.Practices.Prism.Properties namespace (Prism's own resources,
// internal there too). A part imports it but uses none of its types, so it holds only this internal
// type, which makes the namespace exist.
namespace Microsoft.Practices.Prism.Properties
{
    /// <summary>
    /// Makes the namespace exist for the parts' using directives.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
