/*
 * A rich text box with a bindable Document dependency property that hides the base Document. Its
 * change callback copies a new document into the base property, and null empties the current
 * document.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SolnoTix.Controls
{
    public class CiRichTextBox : RichTextBox
    {
        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register("Document", typeof(FlowDocument), typeof(CiRichTextBox),
            new FrameworkPropertyMetadata(null, OnDocumentChanged));

        public FlowDocument Document
        {
            get { return (FlowDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }

        public static void OnDocumentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var richTextBox = (RichTextBox)obj;
            if (args.NewValue == null)
            {
                // For null, the existing document object is kept and only its blocks are removed.
                richTextBox.Document.Blocks.Clear();
            }
            else
            {
                // The cast is to RichTextBox, so this sets the base Document, not the dependency
                // property declared above.
                richTextBox.Document = (FlowDocument)args.NewValue;
            }
        }
    }
}
