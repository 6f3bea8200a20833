// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the document area of the dock manager.
namespace Telerik.Windows.Controls.Docking
{
    using System.Windows.Controls;

    /// <summary>
    /// The part of a RadDocking template that holds the document panes.
    /// </summary>
    public class DocumentHost : ContentControl
    {
    }
}
