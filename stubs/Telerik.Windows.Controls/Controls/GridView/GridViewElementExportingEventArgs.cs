// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the export element event data.
namespace Telerik.Windows.Controls.GridView
{
    using System;

    /// <summary>
    /// An element about to be exported; Value and VisualParameters can be changed.
    /// </summary>
    public class GridViewElementExportingEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public GridViewElementExportingEventArgs(ExportElement element, object context, object value, object visualParameters)
        {
            this.Element = element;
            this.Context = context;
            this.Value = value;
            this.VisualParameters = visualParameters;
        }

        /// <summary>
        /// The element.
        /// </summary>
        public ExportElement Element { get; }

        /// <summary>
        /// The column or item exported.
        /// </summary>
        public object Context { get; }

        /// <summary>
        /// The value written.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Format-specific parameters (GridViewHtmlVisualExportParameters for HTML).
        /// </summary>
        public object VisualParameters { get; }
    }
}
