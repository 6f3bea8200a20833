// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the section.
namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A section of blocks.
    /// </summary>
    public class Section : Block
    {
        /// <summary>
        /// The blocks.
        /// </summary>
        public DocumentElementCollection<Block> Blocks { get; } = new DocumentElementCollection<Block>();
    }
}
