/*
 * Image with an extra Text dependency property, null by default, that bindings or templates can
 * read alongside the picture.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoTix.Controls
{
    public class ColumnHeaderImage : Image
    {
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(ColumnHeaderImage), new UIPropertyMetadata(null));
    }
}
