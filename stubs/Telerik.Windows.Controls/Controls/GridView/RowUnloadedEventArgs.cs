// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the row unloaded event data.
namespace Telerik.Windows.Controls.GridView
{
    using System;

    /// <summary>
    /// A row that stopped showing its item.
    /// </summary>
    public class RowUnloadedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public RowUnloadedEventArgs(RadRowItem row, object dataElement)
        {
            this.Row = row;
            this.DataElement = dataElement;
        }

        /// <summary>
        /// The row.
        /// </summary>
        public RadRowItem Row { get; }

        /// <summary>
        /// The item it showed.
        /// </summary>
        public object DataElement { get; }
    }
}
