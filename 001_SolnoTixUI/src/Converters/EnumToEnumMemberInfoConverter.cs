using System;
using System.Globalization;
using System.Windows.Data;

using Telerik.Windows.Controls;

using IxneDor.Helpers;

namespace SolnoTix.UI.Converters
{
    /// <summary>
    /// Converts enum to value/label pair used in UI for listing possible values for an enum type.
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class EnumToEnumMemberInfoConverter : IValueConverter
    {

        #region IValueConverter Members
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
            // The value must be an enum. Its description becomes the label, and the original value
            // is kept so it can be converted back.
            return new EnumMemberInfo
            {
                Name = ((Enum)value).GetDescription(false),
                Value = value
            };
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
            // Returns the enum value inside the selected item. The value must be an
            // EnumMemberInfo.
            return ((EnumMemberInfo)value).Value;
        }
        #endregion


    }

}
