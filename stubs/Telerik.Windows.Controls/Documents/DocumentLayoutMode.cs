// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the document layout modes.
namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// How a rich-text document is laid out.
    /// </summary>
    public enum DocumentLayoutMode
    {
        /// <summary>
        /// One flowing page.
        /// </summary>
        Flow,
        /// <summary>
        /// Pages.
        /// </summary>
        Paged,
    }
}
