// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the paragraph.
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A paragraph of inlines.
    /// </summary>
    public class Paragraph : Block
    {
        /// <summary>
        /// The inlines.
        /// </summary>
        public DocumentElementCollection<Inline> Inlines { get; } = new DocumentElementCollection<Inline>();
    }
}
