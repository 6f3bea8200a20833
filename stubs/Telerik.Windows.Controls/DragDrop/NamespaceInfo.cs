// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the namespace of the drag-drop
// behaviors. The parts import it but use none of its types; this internal marker only keeps the
// namespace in the assembly.
namespace Telerik.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Marks the namespace.
    /// </summary>
    internal static class NamespaceInfo
    {
    }
}
