using System;
using System.Globalization;
using System.Windows.Data;
using SolnoTix.Interfaces;
using Microsoft.Practices.ServiceLocation;

namespace SolnoTix.UI.Converters
{
    /// <summary>
    /// Converts any date value to user's time zone.
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class TimeZoneDateConverter : IValueConverter
    {
        private static IDataFormatter _dataFormatter;
        /// <summary>
        /// Resolved on first use and then shared by all instances, so the service locator must be
        /// ready before the first conversion.
        /// </summary>
        private static IDataFormatter DataFormatter => _dataFormatter ?? (_dataFormatter = ServiceLocator.Current.GetInstance<IDataFormatter>());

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
            // The value must be a DateTime or null. Null stays null.
            var date = (DateTime?)value;
            return date.HasValue ? DataFormatter.ConvertToLocalTime(date.Value) : (DateTime?)null;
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
            if (value == null)
            {
                return null;
            }
            // The reverse of Convert: a local time is turned back into UTC for the source.
            return DataFormatter.ConvertToUtc((DateTime)value);
        }
    }
}
