// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the value update moments of the numeric up-down.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// When a numeric control takes the typed value.
    /// </summary>
    public enum UpdateValueEvent
    {
        /// <summary>
        /// On every change.
        /// </summary>
        PropertyChanged,
        /// <summary>
        /// When focus leaves.
        /// </summary>
        LostFocus,
    }
}
