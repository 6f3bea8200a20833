// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the rich-text document.
namespace Telerik.Windows.Documents.Model
{
    using System.Linq;
    using Telerik.Windows.Documents.UI;

    /// <summary>
    /// A rich-text document of sections; there is no layout engine here, so measuring takes the size offered.
    /// </summary>
    public class RadDocument
    {
        /// <summary>
        /// The largest size a document is measured with.
        /// </summary>
        public static readonly SizeF MAX_DOCUMENT_SIZE = new SizeF(float.MaxValue, float.MaxValue);

        /// <summary>
        /// The sections.
        /// </summary>
        public DocumentElementCollection<Section> Sections { get; } = new DocumentElementCollection<Section>();

        /// <summary>
        /// How the document is laid out.
        /// </summary>
        public DocumentLayoutMode LayoutMode { get; set; }

        /// <summary>
        /// The size measured.
        /// </summary>
        public SizeF DesiredSize { get; private set; }

        /// <summary>
        /// Measures the document within a size.
        /// </summary>
        public void Measure(SizeF availableSize)
        {
            this.DesiredSize = availableSize;
        }

        /// <summary>
        /// Places the document in a rectangle.
        /// </summary>
        public void Arrange(RectangleF finalRect)
        {
            this.DesiredSize = finalRect.Size;
        }

        /// <summary>
        /// The text of each paragraph, in order (spans joined).
        /// </summary>
        internal string[] GetParagraphTexts() => this.Sections.SelectMany(s => s.Blocks.OfType<Paragraph>()).Select(p => string.Concat(p.Inlines.OfType<Span>().Select(i => i.Text))).ToArray();
    }
}
