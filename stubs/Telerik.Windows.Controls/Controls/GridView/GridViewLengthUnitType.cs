// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the column width units.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// How a column width is given.
    /// </summary>
    public enum GridViewLengthUnitType
    {
        /// <summary>
        /// Sized to content.
        /// </summary>
        Auto,
        /// <summary>
        /// Pixels.
        /// </summary>
        Pixel,
    }
}
