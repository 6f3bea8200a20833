using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls;

namespace SolnoTix.UI.Views
{
    /// <summary>
    /// Window of a file download: the model's text above a bar of its percentage.
    /// </summary>
    public class DownloadFileView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadFileView"/> class.
        /// </summary>
        public DownloadFileView(IDialogViewModel model)
            : base(model)
        {
            var text = new TextBlock { Margin = new Thickness(8), TextWrapping = TextWrapping.Wrap };
            text.SetBinding(TextBlock.TextProperty, new Binding("Text"));
            var progress = new ProgressBar { Margin = new Thickness(8), Height = 16, Minimum = 0, Maximum = 100 };
            progress.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new Binding("Percentage") { Mode = BindingMode.OneWay });

            var panel = new StackPanel { MinWidth = 320 };
            panel.Children.Add(text);
            panel.Children.Add(progress);
            Content = panel;

            // The window follows the model's title and closes when the model sets its result.
            SetBinding(TitleProperty, new Binding("Title"));
            SetBinding(DialogResultProperty, new Binding("DialogResult"));
        }
    }
}
