/*
 * A text box that shows text but blocks editing. Every key press is marked handled in both the
 * preview and the bubbling phase. Cut and Paste are disabled, drags of its text are cancelled, and
 * the caret is made invisible once the box is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SolnoTix.Controls
{
    public class CiReadOnlyTextBox : TextBox
    {
        public CiReadOnlyTextBox()
        {
            AllowDrop = false;
            IsTabStop = false;
            Background = Brushes.Transparent;
            
            // Handling the key in the preview phase stops it before the TextBox's own input
            // processing, so no typed character reaches the text.
            PreviewKeyDown += OnKeyDown;
            KeyDown += OnKeyDown;

            Loaded += OnLoaded;

            CommandManager.AddPreviewCanExecuteHandler(this, ExecuteHandler);
            DataObject.AddCopyingHandler(this, CopyingHandler);
        }

        private void CopyingHandler(object sender, DataObjectCopyingEventArgs e)
        {
            // Only drags that start from this box are cancelled; a copy that is not a drag goes
            // ahead.
            if (Equals(sender, this) && e.IsDragDrop)
            {
                e.CancelCommand();
            }
        }

        private void ExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            if (Equals(sender, this))
            {
                if (e.Command == ApplicationCommands.Cut ||
                    e.Command == ApplicationCommands.Paste)
                {
                    e.CanExecute = false;
                    e.Handled = true;
                }
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // A brush with zero alpha hides the caret while the text stays selectable.
            CaretBrush = new SolidColorBrush(Color.FromArgb(0x00, 0x00, 0x00, 0x00));
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }
    }
}
