using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using SolnoTix.UI.ViewModels.Dialogs;

namespace SolnoTix.UI.Converters
{
    /// <summary>
    /// Converts Color to NamedBrush
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class ColorToNamedBrushConverter : IValueConverter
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
            // Only an exact boxed Color is converted. Null and every other type pass through
            // unchanged.
            if (value == null || value.GetType() != typeof(Color))
            {
                return value;
            }

            var color = (Color)value;
            // Goes through the shared palette and returns the first entry whose colour matches
            // exactly, alpha included.
            foreach (var namedBrush in ChooseFontViewModel.NamedBrushes)
            {
                if ((namedBrush.Brush as SolidColorBrush).Color == color)
                {
                    return namedBrush;
                }
            }
            // A colour that is not in the palette gives null, so nothing is selected.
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
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The reverse direction checks the exact NamedBrush type in the same way. Anything
            // else passes through unchanged.
            if (value == null || value.GetType() != typeof(ChooseFontViewModel.NamedBrush))
            {
                return value;
            }
            // Takes the colour back out of the brush. The palette is assumed to contain only
            // SolidColorBrush entries.
            return (((ChooseFontViewModel.NamedBrush)value).Brush as SolidColorBrush).Color;
        }
    }
}
