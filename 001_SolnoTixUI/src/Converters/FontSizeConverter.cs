using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SolnoTix.UI.Converters
{
    /// <summary>
    /// Converts font size represented in point.
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class FontSizeConverter : IValueConverter
    {
        /// <summary>
        /// The framework's own converter parses unit suffixes, so there is no need to parse them
        /// here.
        /// </summary>
        private static readonly System.Windows.FontSizeConverter Converter = new System.Windows.FontSizeConverter();

        /// <summary>
        /// Gets or sets the units (default is point).
        /// </summary>
        /// <value>
        /// The units.
        /// </value>
        public string Units { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontSizeConverter"/> class.
        /// </summary>
        public FontSizeConverter()
        {
            // Points are the default, so a plain number is read as a size in points.
            this.Units = "pt";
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
            // The number and the unit suffix are joined, then the result is parsed as
            // device-independent pixels. For example, 12 with "pt" becomes "12pt", which is 12 ×
            // 96 / 72 = 16.
            return (double)Converter.ConvertFromString(value + this.Units);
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
