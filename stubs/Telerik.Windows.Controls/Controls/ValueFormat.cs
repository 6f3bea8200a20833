// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the value formats of the numeric up-down.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// How a numeric control shows its value.
    /// </summary>
    public enum ValueFormat
    {
        /// <summary>
        /// Plain number.
        /// </summary>
        Numeric,
        /// <summary>
        /// Currency amount.
        /// </summary>
        Currency,
        /// <summary>
        /// Percentage.
        /// </summary>
        Percentage,
    }
}
