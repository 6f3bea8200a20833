// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the code editor control, here a plain text box: no highlighting or IntelliPrompt; the
// document, caret, selection events, overwrite mode and printing are kept; the display switches (margins, splitting, whitespace, highlighting)
// are held as set, word wrap alone acting on the text box.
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
        /// Whether the line number margin shows; held only (the stand-in draws no margins).
        /// </summary>
        public static readonly DependencyProperty IsLineNumberMarginVisibleProperty = DependencyProperty.Register(nameof(IsLineNumberMarginVisible), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether the indicator margin shows; held only.
        /// </summary>
        public static readonly DependencyProperty IsIndicatorMarginVisibleProperty = DependencyProperty.Register(nameof(IsIndicatorMarginVisible), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether the outlining margin shows; held only.
        /// </summary>
        public static readonly DependencyProperty IsOutliningMarginVisibleProperty = DependencyProperty.Register(nameof(IsOutliningMarginVisible), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether the ruler margin shows; held only.
        /// </summary>
        public static readonly DependencyProperty IsRulerMarginVisibleProperty = DependencyProperty.Register(nameof(IsRulerMarginVisible), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether the selection margin shows; held only.
        /// </summary>
        public static readonly DependencyProperty IsSelectionMarginVisibleProperty = DependencyProperty.Register(nameof(IsSelectionMarginVisible), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether the view can be split horizontally; held only (the stand-in has one view).
        /// </summary>
        public static readonly DependencyProperty CanSplitHorizontallyProperty = DependencyProperty.Register(nameof(CanSplitHorizontally), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether the view can be split vertically; held only.
        /// </summary>
        public static readonly DependencyProperty CanSplitVerticallyProperty = DependencyProperty.Register(nameof(CanSplitVertically), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether long lines wrap: the text box's TextWrapping follows it.
        /// </summary>
        public static readonly DependencyProperty CanWordWrapProperty = DependencyProperty.Register(nameof(CanWordWrap), typeof(bool), typeof(SyntaxEditor), new PropertyMetadata(false, (d, e) => ((SyntaxEditor)d).TextWrapping = (bool)e.NewValue ? TextWrapping.Wrap : TextWrapping.NoWrap));

        /// <summary>
        /// Whether wrapped lines show a glyph; held only.
        /// </summary>
        public static readonly DependencyProperty AreWordWrapGlyphsVisibleProperty = DependencyProperty.Register(nameof(AreWordWrapGlyphsVisible), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether spaces and tabs are drawn; held only.
        /// </summary>
        public static readonly DependencyProperty IsWhitespaceVisibleProperty = DependencyProperty.Register(nameof(IsWhitespaceVisible), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether the view scrolls past the last line; held only.
        /// </summary>
        public static readonly DependencyProperty CanScrollPastDocumentEndProperty = DependencyProperty.Register(nameof(CanScrollPastDocumentEnd), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether changed lines are marked; held only.
        /// </summary>
        public static readonly DependencyProperty AreLineModificationMarksVisibleProperty = DependencyProperty.Register(nameof(AreLineModificationMarksVisible), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether the caret's line is highlighted; held only.
        /// </summary>
        public static readonly DependencyProperty IsCurrentLineHighlightingEnabledProperty = DependencyProperty.Register(nameof(IsCurrentLineHighlightingEnabled), typeof(bool), typeof(SyntaxEditor));

        /// <summary>
        /// Whether matching delimiters are highlighted; held only.
        /// </summary>
        public static readonly DependencyProperty IsDelimiterHighlightingEnabledProperty = DependencyProperty.Register(nameof(IsDelimiterHighlightingEnabled), typeof(bool), typeof(SyntaxEditor));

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

        /// <summary>
        /// Whether the line number margin shows; held only (the stand-in draws no margins).
        /// </summary>
        public bool IsLineNumberMarginVisible
        {
            get => (bool)this.GetValue(IsLineNumberMarginVisibleProperty);
            set => this.SetValue(IsLineNumberMarginVisibleProperty, value);
        }

        /// <summary>
        /// Whether the indicator margin shows; held only.
        /// </summary>
        public bool IsIndicatorMarginVisible
        {
            get => (bool)this.GetValue(IsIndicatorMarginVisibleProperty);
            set => this.SetValue(IsIndicatorMarginVisibleProperty, value);
        }

        /// <summary>
        /// Whether the outlining margin shows; held only.
        /// </summary>
        public bool IsOutliningMarginVisible
        {
            get => (bool)this.GetValue(IsOutliningMarginVisibleProperty);
            set => this.SetValue(IsOutliningMarginVisibleProperty, value);
        }

        /// <summary>
        /// Whether the ruler margin shows; held only.
        /// </summary>
        public bool IsRulerMarginVisible
        {
            get => (bool)this.GetValue(IsRulerMarginVisibleProperty);
            set => this.SetValue(IsRulerMarginVisibleProperty, value);
        }

        /// <summary>
        /// Whether the selection margin shows; held only.
        /// </summary>
        public bool IsSelectionMarginVisible
        {
            get => (bool)this.GetValue(IsSelectionMarginVisibleProperty);
            set => this.SetValue(IsSelectionMarginVisibleProperty, value);
        }

        /// <summary>
        /// Whether the view can be split horizontally; held only (the stand-in has one view).
        /// </summary>
        public bool CanSplitHorizontally
        {
            get => (bool)this.GetValue(CanSplitHorizontallyProperty);
            set => this.SetValue(CanSplitHorizontallyProperty, value);
        }

        /// <summary>
        /// Whether the view can be split vertically; held only.
        /// </summary>
        public bool CanSplitVertically
        {
            get => (bool)this.GetValue(CanSplitVerticallyProperty);
            set => this.SetValue(CanSplitVerticallyProperty, value);
        }

        /// <summary>
        /// Whether long lines wrap: the text box's TextWrapping follows it.
        /// </summary>
        public bool CanWordWrap
        {
            get => (bool)this.GetValue(CanWordWrapProperty);
            set => this.SetValue(CanWordWrapProperty, value);
        }

        /// <summary>
        /// Whether wrapped lines show a glyph; held only.
        /// </summary>
        public bool AreWordWrapGlyphsVisible
        {
            get => (bool)this.GetValue(AreWordWrapGlyphsVisibleProperty);
            set => this.SetValue(AreWordWrapGlyphsVisibleProperty, value);
        }

        /// <summary>
        /// Whether spaces and tabs are drawn; held only.
        /// </summary>
        public bool IsWhitespaceVisible
        {
            get => (bool)this.GetValue(IsWhitespaceVisibleProperty);
            set => this.SetValue(IsWhitespaceVisibleProperty, value);
        }

        /// <summary>
        /// Whether the view scrolls past the last line; held only.
        /// </summary>
        public bool CanScrollPastDocumentEnd
        {
            get => (bool)this.GetValue(CanScrollPastDocumentEndProperty);
            set => this.SetValue(CanScrollPastDocumentEndProperty, value);
        }

        /// <summary>
        /// Whether changed lines are marked; held only.
        /// </summary>
        public bool AreLineModificationMarksVisible
        {
            get => (bool)this.GetValue(AreLineModificationMarksVisibleProperty);
            set => this.SetValue(AreLineModificationMarksVisibleProperty, value);
        }

        /// <summary>
        /// Whether the caret's line is highlighted; held only.
        /// </summary>
        public bool IsCurrentLineHighlightingEnabled
        {
            get => (bool)this.GetValue(IsCurrentLineHighlightingEnabledProperty);
            set => this.SetValue(IsCurrentLineHighlightingEnabledProperty, value);
        }

        /// <summary>
        /// Whether matching delimiters are highlighted; held only.
        /// </summary>
        public bool IsDelimiterHighlightingEnabled
        {
            get => (bool)this.GetValue(IsDelimiterHighlightingEnabledProperty);
            set => this.SetValue(IsDelimiterHighlightingEnabledProperty, value);
        }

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
