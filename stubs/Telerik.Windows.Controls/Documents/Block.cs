// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the block element.
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A block of a section.
    /// </summary>
    public abstract class Block
    {
    }
}
