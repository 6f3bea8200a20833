/*
 * A one-way converter that returns true for any value whose exact type is not a WPF Separator,
 * including null and subclasses of Separator; ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace SolnoTix.TerminalModule.Views.Lists.Instruments
{
    public class NotSeparatorConverter : IValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            return value?.GetType() != typeof(Separator);
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
