/*
 * Multi-binding converter returning TrueValue when at least one bound value is true, else
 * FalseValue; it only converts one way.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace SolnoTix.Controls.Converters
{
    public class OrConverter : IMultiValueConverter
    {
        public OrConverter()
        {
            TrueValue = true;
            FalseValue = false;
        }

        public object FalseValue { get; set; }

        public object TrueValue { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool values are ignored; with no bool present Any is false, giving FalseValue.
            return values.OfType<bool>().Any(e => e) ? TrueValue : FalseValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
