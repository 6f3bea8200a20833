using System;
using System.Globalization;
using System.Windows.Data;
using GALVENO.UI.Workspaces;
using Telerik.Windows.Controls;

namespace SolnoTix.UI.Converters
{
    /// <summary>
    /// Converts width of GridView column to ColumnWidth class.
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class ColumnWidthConverter : IValueConverter
    {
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
            // Copies the stored ColumnWidth field by field into Telerik's GridViewLength, so the
            // two types stay independent.
            var cw = value as ColumnWidth;
            if (cw == null)
            {
                // DoNothing keeps the column's current width when there is no stored width.
                return Binding.DoNothing;
            }
            return new GridViewLength(cw.Value, cw.Type, cw.DesiredValue, cw.DisplayValue);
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
            // A null width is stored as null.
            if (value == null)
            {
                return null;
            }
            // A direct cast, so any non-null value that is not a GridViewLength throws.
            var gridViewLenght = (GridViewLength) value;
            return new ColumnWidth { Type = gridViewLenght.UnitType, Value = gridViewLenght.Value, DesiredValue = gridViewLenght.DesiredValue, DisplayValue = gridViewLenght.DisplayValue };
        }
    }
}
