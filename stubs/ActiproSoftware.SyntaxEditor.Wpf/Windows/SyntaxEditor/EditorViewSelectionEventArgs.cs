// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the event data of a moved selection.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    using System;
    using ActiproSoftware.Text;

    /// <summary>
    /// The view whose selection moved, and where its caret is.
    /// </summary>
    public class EditorViewSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public EditorViewSelectionEventArgs(EditorView view, TextPosition caretPosition, int caretDisplayCharacterColumn)
        {
            this.View = view;
            this.CaretPosition = caretPosition;
            this.CaretDisplayCharacterColumn = caretDisplayCharacterColumn;
        }

        /// <summary>
        /// The view.
        /// </summary>
        public EditorView View { get; }

        /// <summary>
        /// The caret's position.
        /// </summary>
        public TextPosition CaretPosition { get; }

        /// <summary>
        /// The caret's 1-based column with tabs expanded.
        /// </summary>
        public int CaretDisplayCharacterColumn { get; }
    }
}
