// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a commenter that puts delimiters around the lines.
namespace ActiproSoftware.Text.Implementation
{
    /// <summary>
    /// Comments lines by enclosing them in start and end delimiters.
    /// </summary>
    public class RangeLineCommenter : ILineCommenter
    {
        /// <summary>
        /// The delimiter that opens the comment.
        /// </summary>
        public string StartDelimiter { get; set; }

        /// <summary>
        /// The delimiter that closes the comment.
        /// </summary>
        public string EndDelimiter { get; set; }
    }
}
