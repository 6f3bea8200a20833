/*
 * Lookless control exposing an image Source and an IsChecked flag, null and false by default, for
 * its template to display; it has no logic of its own, so IsChecked changes only when something
 * sets or binds it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SolnoTix.Controls
{
    public class ToggleImage : Control
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(ToggleImage), new UIPropertyMetadata(null));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(ToggleImage), new UIPropertyMetadata(false));
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
    }
}
