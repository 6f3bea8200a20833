// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the editor's caret.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    using ActiproSoftware.Text;

    /// <summary>
    /// The caret, as a line and character of the editor's text.
    /// </summary>
    public class EditorCaret
    {
        private readonly SyntaxEditor editor;

        internal EditorCaret(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>
        /// Where the caret is; setting moves it (clipped to the text).
        /// </summary>
        public TextPosition Position
        {
            get => this.editor.PositionOf(this.editor.CaretIndex);
            set => this.editor.CaretIndex = this.editor.OffsetOf(value);
        }
    }
}
