// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the rich text box, here holding the
// document and printing its paragraphs through a WPF flow document.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.UI;

    /// <summary>
    /// Holds and prints a rich-text document.
    /// </summary>
    public class RadRichTextBox : Control
    {
        private RadDocument document;

        /// <summary>
        /// Raised when printing finished.
        /// </summary>
        public event EventHandler PrintCompleted;

        /// <summary>
        /// The document shown.
        /// </summary>
        public RadDocument Document
        {
            get => this.document;
            set => this.document = value;
        }

        /// <summary>
        /// Whether the document can't be edited.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Whether text can be selected.
        /// </summary>
        public bool IsSelectionEnabled { get; set; } = true;

        /// <summary>
        /// Whether spelling is checked.
        /// </summary>
        public bool IsSpellCheckingEnabled { get; set; } = true;

        /// <summary>
        /// How the document is laid out.
        /// </summary>
        public DocumentLayoutMode LayoutMode { get; set; }

        /// <summary>
        /// Asks for a printer and prints the document under the given job name, then raises
        /// PrintCompleted.
        /// </summary>
        public void Print(string documentName)
        {
            var dialog = new PrintDialog();
            if (dialog.ShowDialog() == true && this.document != null)
            {
                var flow = new FlowDocument { PageHeight = dialog.PrintableAreaHeight, PageWidth = dialog.PrintableAreaWidth };
                foreach (var text in this.document.GetParagraphTexts())
                {
                    flow.Blocks.Add(new System.Windows.Documents.Paragraph(new Run(text)));
                }

                dialog.PrintDocument(((IDocumentPaginatorSource)flow).DocumentPaginator, documentName);
            }

            this.PrintCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
