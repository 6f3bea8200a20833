// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): what comments lines out in a language.
namespace ActiproSoftware.Text
{
    /// <summary>
    /// Knows the comment delimiters of a language.
    /// </summary>
    public interface ILineCommenter
    {
        /// <summary>
        /// The text that opens a comment.
        /// </summary>
        string StartDelimiter { get; }
    }
}
