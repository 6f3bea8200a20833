// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the inline element.
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A run of content in a paragraph.
    /// </summary>
    public abstract class Inline
    {
    }
}
