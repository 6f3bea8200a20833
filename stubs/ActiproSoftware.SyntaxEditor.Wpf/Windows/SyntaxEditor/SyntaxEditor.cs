// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the code editor control, here a plain text box: no highlighting or IntelliPrompt; the
// document, caret, selection events, overwrite mode and printing are kept.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using ActiproSoftware.Text;

    /// <summary>
    /// The code editor.
    /// </summary>
    public class SyntaxEditor : TextBox
    {
        private const int TabSize = 4;

        /// <summary>
        /// Creates the editor.
        /// </summary>
        public SyntaxEditor()
        {
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
            this.FontFamily = new FontFamily("Consolas");
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.Document = new EditorDocument(this);
            this.ActiveView = new EditorView(this);
            this.Caret = new EditorCaret(this);
            this.SelectionChanged += (s, e) =>
            {
                if (this.ActiveView.TakeSelectionChange())
                {
                    this.RaiseViewSelectionChanged();
                }
            };
        }

        /// <summary>
        /// Raised when the selection or caret of a view moved.
        /// </summary>
        public event EventHandler<EditorViewSelectionEventArgs> ViewSelectionChanged;

        /// <summary>
        /// Raised when the Insert key switches overwrite mode.
        /// </summary>
        public event EventHandler<BooleanPropertyChangedRoutedEventArgs> IsOverwriteModeActiveChanged;

        /// <summary>
        /// Raised when macro recording starts, pauses or stops.
        /// </summary>
        public event RoutedEventHandler MacroRecordingStateChanged;

        /// <summary>
        /// The document shown.
        /// </summary>
        public EditorDocument Document { get; }

        /// <summary>
        /// The active view.
        /// </summary>
        public EditorView ActiveView { get; }

        /// <summary>
        /// The caret.
        /// </summary>
        public EditorCaret Caret { get; }

        /// <summary>
        /// The macro recorder.
        /// </summary>
        public EditorMacroRecording MacroRecording { get; } = new EditorMacroRecording();

        private bool IsOverwriteModeActive { get; set; }

        /// <summary>
        /// Gives the editor keyboard focus.
        /// </summary>
        public void SetFocus()
        {
            this.Focus();
        }

        /// <summary>
        /// Asks for a printer and prints the text.
        /// </summary>
        public void ShowPrintDialog()
        {
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                var document = this.CreatePrintDocument();
                document.PageHeight = dialog.PrintableAreaHeight;
                document.PageWidth = dialog.PrintableAreaWidth;
                dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, "SyntaxEditor");
            }
        }

        /// <summary>
        /// Shows the text as it would be printed, page by page.
        /// </summary>
        public void ShowPrintPreviewDialog()
        {
            var window = new Window
            {
                Title = "Print Preview",
                Owner = Window.GetWindow(this),
                Content = new FlowDocumentPageViewer { Document = this.CreatePrintDocument() },
            };
            window.ShowDialog();
        }

        internal void RaiseViewSelectionChanged()
        {
            var position = this.Caret.Position;
            this.ViewSelectionChanged?.Invoke(this, new EditorViewSelectionEventArgs(this.ActiveView, position, this.DisplayColumnOf(position)));
        }

        internal TextPosition PositionOf(int offset)
        {
            var text = this.Text ?? string.Empty;
            offset = Math.Min(Math.Max(offset, 0), text.Length);
            var lineStart = offset == 0 ? 0 : text.LastIndexOf('\n', offset - 1) + 1;

            var line = 0;
            for (var i = 0; i < lineStart; i++)
            {
                if (text[i] == '\n')
                {
                    line++;
                }
            }

            return new TextPosition(line, offset - lineStart);
        }

        internal int OffsetOf(TextPosition position)
        {
            var text = this.Text ?? string.Empty;
            var offset = 0;
            for (var line = 0; line < position.Line; line++)
            {
                var next = text.IndexOf('\n', offset);
                if (next < 0)
                {
                    return text.Length;
                }

                offset = next + 1;
            }

            var lineEnd = text.IndexOf('\n', offset);
            var length = (lineEnd < 0 ? text.Length : lineEnd) - offset;
            return offset + Math.Min(Math.Max(position.Character, 0), length);
        }

        /// <inheritdoc />
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Insert && Keyboard.Modifiers == ModifierKeys.None)
            {
                this.IsOverwriteModeActive = !this.IsOverwriteModeActive;
                this.IsOverwriteModeActiveChanged?.Invoke(this, new BooleanPropertyChangedRoutedEventArgs(!this.IsOverwriteModeActive, this.IsOverwriteModeActive));
            }
        }

        private int DisplayColumnOf(TextPosition position)
        {
            var text = this.Text ?? string.Empty;
            var start = this.OffsetOf(new TextPosition(position.Line, 0));
            var column = 0;
            for (var i = start; i < start + position.Character; i++)
            {
                column = text[i] == '\t' ? (column / TabSize + 1) * TabSize : column + 1;
            }

            return column + 1;
        }

        private FlowDocument CreatePrintDocument()
        {
            return new FlowDocument(new Paragraph(new Run(this.Text)))
            {
                FontFamily = this.FontFamily,
                FontSize = this.FontSize,
            };
        }
    }
}
