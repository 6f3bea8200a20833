/*
 * Provides an attached ImageSourceKey property for Image elements. Setting it makes the image's
 * Source a dynamic resource reference to that key, so the picture follows resource dictionary
 * changes such as a theme switch.
 */
using System.Windows;
using System.Windows.Controls;

namespace SolnoTix.UI.Helpers
{
    public static class ImageHelper
    {
        /// <summary>
        /// The empty-string default never invokes the callback; only a value that is set does.
        /// </summary>
        public static readonly DependencyProperty ImageSourceKeyProperty =
            DependencyProperty.RegisterAttached("ImageSourceKey",
            typeof(object),
            typeof(ImageHelper),
            new PropertyMetadata(string.Empty, ImageSourceKeyChanged));

        public static void SetImageSourceKey(Image element, object value)
        {
            element.SetValue(ImageSourceKeyProperty, value);
        }

        public static object GetImageSourceKey(Image element)
        {
            return element.GetValue(ImageSourceKeyProperty);
        }

        static void ImageSourceKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var image = d as Image;
            // On anything other than an Image, the key is stored but ignored.
            if (image == null) return;

            image.SetResourceReference(Image.SourceProperty, e.NewValue);
        }
    }
}
