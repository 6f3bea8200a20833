using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using IxneDor.Interfaces.Localization;
using Microsoft.Practices.ServiceLocation;

namespace SolnoTix.UI.Converters
{
    /// <summary>
    /// Converts file path to file name.
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class FileNameConverter : IValueConverter
    {
        private const string NoneKey = "FileName_None";
        /// <summary>
        /// The registry is resolved once for each converter instance, so the service locator must
        /// be ready before the converter is created.
        /// </summary>
        private readonly ILocalizationRegistry _localizationRegistry = ServiceLocator.Current.GetInstance<ILocalizationRegistry>();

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
            // A direct cast, so the value must be a string or null.
            var path = (string)value;
            if (!string.IsNullOrEmpty(path))
            {
                // Shows only the name, without folder or extension. For example, "C:\a\layout.xml"
                // becomes "layout".
                return Path.GetFileNameWithoutExtension(path);
            }
            // A null or empty path shows the localized "none" text for the current language.
            return _localizationRegistry.CurrentProvider.GetString(NoneKey, false);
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
