// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the pane header.
namespace Telerik.Windows.Controls.Docking
{
    using System.Windows.Controls;
    using Telerik.Windows.Controls;

    /// <summary>
    /// The header of a pane group, showing its selected pane.
    /// </summary>
    public class PaneHeader : Control
    {
        /// <summary>
        /// The pane whose header is shown.
        /// </summary>
        public RadPane SelectedPane { get; set; }
    }
}
