/*
 * Multi-binding converter returning TrueValue when no bound value is true, else FalseValue;
 * converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace SolnoTix.Controls.Converters
{
    public class AllNegativeConverter : IMultiValueConverter
    {
        public AllNegativeConverter()
        {
            TrueValue = true;
            FalseValue = false;
        }

        public object FalseValue { get; set; }

        public object TrueValue { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool values are skipped, so inputs with no bool at all, or no inputs at all,
            // give TrueValue.
            return values.OfType<bool>().All(e => !e) ? TrueValue : FalseValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
