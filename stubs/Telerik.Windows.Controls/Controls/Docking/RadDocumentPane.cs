// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the document pane.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A pane shown in the document host.
    /// </summary>
    public class RadDocumentPane : RadPane
    {
    }
}
