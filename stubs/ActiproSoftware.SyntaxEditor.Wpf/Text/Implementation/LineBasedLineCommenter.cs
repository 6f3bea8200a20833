// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a commenter that puts a delimiter before each line.
namespace ActiproSoftware.Text.Implementation
{
    /// <summary>
    /// Comments lines with a start delimiter on each line.
    /// </summary>
    public class LineBasedLineCommenter : ILineCommenter
    {
        /// <summary>
        /// The delimiter put before each line.
        /// </summary>
        public string StartDelimiter { get; set; }
    }
}
