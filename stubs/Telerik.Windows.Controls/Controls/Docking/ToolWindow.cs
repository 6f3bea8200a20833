// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the tool window of floating panes.
namespace Telerik.Windows.Controls.Docking
{
    /// <summary>
    /// The window a floating pane lives in.
    /// </summary>
    public class ToolWindow : WindowBase
    {
    }
}
