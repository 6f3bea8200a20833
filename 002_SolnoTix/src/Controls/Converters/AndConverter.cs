/*
 * Multi-binding converter returning TrueValue when every bound bool is true, else FalseValue;
 * converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace SolnoTix.Controls.Converters
{
    public class AndConverter : IMultiValueConverter
    {
        public AndConverter()
        {
            TrueValue = true;
            FalseValue = false;
        }

        public object FalseValue { get; set; }

        public object TrueValue { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool values such as null are ignored, so with no bool present All holds and
            // TrueValue is returned.
            return values.OfType<bool>().All(e => e) ? TrueValue : FalseValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
