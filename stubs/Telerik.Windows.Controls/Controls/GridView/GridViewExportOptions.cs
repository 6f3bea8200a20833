// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the export options.
namespace Telerik.Windows.Controls.GridView
{
    using System.Text;

    /// <summary>
    /// How a grid exports.
    /// </summary>
    public class GridViewExportOptions
    {
        /// <summary>
        /// The format.
        /// </summary>
        public ExportFormat Format { get; set; }

        /// <summary>
        /// The text encoding.
        /// </summary>
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        /// <summary>
        /// Whether the header row is written.
        /// </summary>
        public bool ShowColumnHeaders { get; set; } = true;

        /// <summary>
        /// Whether the footer row is written.
        /// </summary>
        public bool ShowColumnFooters { get; set; }

        /// <summary>
        /// Whether group footers are written.
        /// </summary>
        public bool ShowGroupFooters { get; set; }
    }
}
