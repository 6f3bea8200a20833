using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace SolnoTix.UI.Converters
{
    /// <summary>
    /// Converts a string which is a partial uri/path to an bitmap image.
    /// </summary>
    /// <seealso cref="System.Windows.DependencyObject" />
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    [ValueConversion(typeof(BitmapSource), typeof(Image))]
    [ValueConversion(typeof(string), typeof(Image))]
    [ValueConversion(typeof(Uri), typeof(Image))]
    public class ImageConverter : DependencyObject, IValueConverter
    {
        /// <summary>
        /// This is a dependency property, so the prefix can be set with a binding or in a resource.
        /// </summary>
        public static readonly DependencyProperty UriPrefixProperty =
            DependencyProperty.Register("UriPrefix", typeof(string), typeof(ImageConverter), new UIPropertyMetadata(null));


        /// <summary>
        /// Gets / sets the constant path prefix that is used for uri sources.
        /// </summary>
        public string UriPrefix
        {
            get { return (string)GetValue(UriPrefixProperty); }
            set { SetValue(UriPrefixProperty, value); }
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            Uri imageUri = value as Uri;
            if (imageUri == null)
            {
                BitmapSource source = value as BitmapSource;
                if (source != null)
                    return new Image { Source = source, Stretch = Stretch.None };

                string imagePath = value as string;
                if (imagePath == null)
                    return null;
                // Pack URIs are used as they are. Any other string gets UriPrefix in front of it.
                // For example, prefix "Images/" and "a.png" give "Images/a.png".
                imageUri = new Uri(imagePath.StartsWith("pack://application") ? imagePath : UriPrefix + imagePath, UriKind.RelativeOrAbsolute);
            }

            var bitmap = new BitmapImage();                        
            bitmap.BeginInit();
            // OnLoad reads the whole file during EndInit, so the source is not held open
            // afterwards.
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.CreateOptions = BitmapCreateOptions.None;
            bitmap.UriSource = imageUri;
            bitmap.EndInit();
            // A frozen image is read-only and can be shared across threads.
            bitmap.Freeze();

            // Stretch None keeps the image at its natural pixel size.
            return new Image { Source = bitmap, Stretch = Stretch.None };
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Images cannot be converted back, so nothing is written to the source.
            return null;
        }
    }
}
