// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the filter composition operators.
namespace Telerik.Windows.Data
{
    /// <summary>
    /// How two filters combine.
    /// </summary>
    public enum FilterCompositionLogicalOperator
    {
        /// <summary>
        /// Both must match.
        /// </summary>
        And,
        /// <summary>
        /// One must match.
        /// </summary>
        Or,
    }
}
