// Stand-in for Prism.Core: the Prism.Mvvm namespace. The parts import it but use none of its types,
// so it holds only this internal type, which makes the namespace exist.
namespace Prism.Mvvm
{
    /// <summary>
    /// Makes the namespace exist for the parts' using directives.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
