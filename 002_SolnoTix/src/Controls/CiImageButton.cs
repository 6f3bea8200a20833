/*
 * A button that holds an ImageSource in a Source dependency property, so a style or template can
 * bind the image it shows.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SolnoTix.Controls
{
    public class CiImageButton : Button
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(CiImageButton), new UIPropertyMetadata());

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }
}
