// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the drop positions.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Where a dragged item lands relative to the one under it.
    /// </summary>
    public enum DropPosition
    {
        /// <summary>
        /// Not known.
        /// </summary>
        Undefined,
        /// <summary>
        /// Before it.
        /// </summary>
        Before,
        /// <summary>
        /// After it.
        /// </summary>
        After,
        /// <summary>
        /// Inside it.
        /// </summary>
        Inside,
        /// <summary>
        /// Before the dropped element.
        /// </summary>
        BeforeDropedElement,
        /// <summary>
        /// After the dropped element.
        /// </summary>
        AfterDropedElement,
    }
}
