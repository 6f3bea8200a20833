// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the filtered event data.
namespace Telerik.Windows.Controls.GridView
{
    using System;

    /// <summary>
    /// The grid was filtered.
    /// </summary>
    public class GridViewFilteredEventArgs : EventArgs
    {
    }
}
