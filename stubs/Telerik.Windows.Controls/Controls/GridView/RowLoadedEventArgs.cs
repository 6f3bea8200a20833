// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the row loaded event data.
namespace Telerik.Windows.Controls.GridView
{
    using System;

    /// <summary>
    /// A row that was made for an item.
    /// </summary>
    public class RowLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public RowLoadedEventArgs(RadRowItem row, object dataElement)
        {
            this.Row = row;
            this.DataElement = dataElement;
        }

        /// <summary>
        /// The row.
        /// </summary>
        public RadRowItem Row { get; }

        /// <summary>
        /// The item shown.
        /// </summary>
        public object DataElement { get; }
    }
}
