// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the grid validation types.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// What a grid asks the items for validation.
    /// </summary>
    public enum GridViewValidationType
    {
        /// <summary>
        /// Data annotations and IDataErrorInfo.
        /// </summary>
        Default,
        /// <summary>
        /// IDataErrorInfo only.
        /// </summary>
        IDataErrorInfo,
    }
}
