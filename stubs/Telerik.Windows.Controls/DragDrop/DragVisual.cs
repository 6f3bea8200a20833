// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the drag visual.
namespace Telerik.Windows.DragDrop
{
    using System.Windows.Controls;

    /// <summary>
    /// What is shown under the mouse while dragging.
    /// </summary>
    public class DragVisual : ContentControl
    {
    }
}
