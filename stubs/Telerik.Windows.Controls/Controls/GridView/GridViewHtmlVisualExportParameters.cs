// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the HTML export parameters.
namespace Telerik.Windows.Controls.GridView
{
    using System.Collections.Generic;

    /// <summary>
    /// The HTML attributes and styles an exported element gets.
    /// </summary>
    public class GridViewHtmlVisualExportParameters
    {
        /// <summary>
        /// HTML attributes.
        /// </summary>
        public IDictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        /// <summary>
        /// CSS styles.
        /// </summary>
        public IDictionary<string, string> Styles { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Font size, or null for the default.
        /// </summary>
        public double? FontSize { get; set; }
    }
}
