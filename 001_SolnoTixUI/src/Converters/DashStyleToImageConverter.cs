using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace SolnoTix.UI.Converters
{
    /// <summary>
    /// Converts DashStyle to bitmap image
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class DashStyleToImageConverter : IValueConverter
    {
        /// <summary>
        /// One preview image for each supported line style, loaded from pack resources in this
        /// assembly. Each converter instance builds its own set.
        /// </summary>
        private readonly Dictionary<DashStyle, BitmapImage> _mapImages = new Dictionary<DashStyle, BitmapImage>
        {
            {DashStyle.Solid, new BitmapImage(new Uri("pack://application:,,,/SolnoTix.UI;component/Themes/Images/PropertiesView/LineTypes/solid.png"))},
            {DashStyle.Dash, new BitmapImage(new Uri("pack://application:,,,/SolnoTix.UI;component/Themes/Images/PropertiesView/LineTypes/dash.png"))},
            {DashStyle.Dot, new BitmapImage(new Uri("pack://application:,,,/SolnoTix.UI;component/Themes/Images/PropertiesView/LineTypes/dot.png"))},
            {DashStyle.DashDot, new BitmapImage(new Uri("pack://application:,,,/SolnoTix.UI;component/Themes/Images/PropertiesView/LineTypes/dash-dot.png"))},
            {DashStyle.DashDotDot, new BitmapImage(new Uri("pack://application:,,,/SolnoTix.UI;component/Themes/Images/PropertiesView/LineTypes/dash-dot-dot.png"))},
        };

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
            if (value != null)
            {
                // The value must be a boxed DashStyle. Any other type throws InvalidCastException.
                // A style with no entry, such as Custom, throws KeyNotFoundException.
                return _mapImages[(DashStyle) value];
            }
            // Null gives no image.
            return null;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
