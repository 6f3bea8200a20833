// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid validation modes.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// When a grid validates the items.
    /// </summary>
    public enum GridViewValidationMode
    {
        /// <summary>
        /// Never.
        /// </summary>
        None,
        /// <summary>
        /// While a row is edited.
        /// </summary>
        InEditMode,
    }
}
