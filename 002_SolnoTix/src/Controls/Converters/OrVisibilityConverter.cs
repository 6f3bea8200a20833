/*
 * Multi-binding converter yielding Visible when any bound value is true and Invisible otherwise,
 * by default Visibility.Visible and Collapsed; converting back is unsupported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace SolnoTix.Controls.Converters
{
    public class OrVisibilityConverter : IMultiValueConverter
    {
        public OrVisibilityConverter()
        {
            Visible = Visibility.Visible;
            Invisible = Visibility.Collapsed;
        }

        public object Invisible { get; set; }

        public object Visible { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool values are ignored, so with no true bool among the inputs the result is
            // Invisible.
            return values.OfType<bool>().Any(e => e) ? Visible : Invisible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
