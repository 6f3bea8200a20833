using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SolnoTix.UI.Converters
{
    /// <summary>
    /// Converts a value from one to another based on mapping
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    [ContentProperty("Mappings")]
    [ValueConversion(typeof(object), typeof(object))]
    public class MapConverter : IValueConverter
    {
        /// <summary>
        /// Filled from XAML content, because Mappings is the content property.
        /// </summary>
        private readonly Collection<Mapping> _mappings;

        /// <summary>
        /// Gets or sets the fallback behavior, which is applied when value is out of mapping.
        /// </summary>
        /// <value>
        /// The fallback behavior.
        /// </value>
        public FallbackBehavior FallbackBehavior { get; set; }

        /// <summary>
        /// Gets or sets the fallback value, used when value is out of mapping and no other fallback behavior applies.
        /// </summary>
        /// <value>
        /// The fallback value.
        /// </value>
        public object FallbackValue { get; set; }

        /// <summary>
        /// Gets collections of mappings.
        /// </summary>
        /// <value>
        /// The mappings.
        /// </value>
        public Collection<Mapping> Mappings { get { return _mappings; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapConverter"/> class.
        /// </summary>
        public MapConverter()
        {
            _mappings = new Collection<Mapping>();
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
            // Checked in order, and the first match wins, so if two entries have the same From,
            // only the earlier one is used. Object.Equals treats null as equal to null and
            // compares boxed values by value.
            foreach (Mapping m in this.Mappings)
            {
                if (Object.Equals(value, m.From))
                    return m.To;
            }

            // These fallback rules apply only when no mapping matched.
            if (this.FallbackBehavior == FallbackBehavior.ReturnUnsetValue)
            {
                return DependencyProperty.UnsetValue;
            }
            // The unmatched value is passed through unchanged.
            if (this.FallbackBehavior == FallbackBehavior.ReturnOriginalValue)
            {
                return value;
            }
            // Any other behaviour returns FallbackValue, which is null if it was never set.
            return this.FallbackValue;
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
            // The reverse direction matches on To and returns From. If two entries have the same
            // To, the earlier one wins.
            foreach (Mapping m in this.Mappings)
            {
                if (Object.Equals(value, m.To))
                    return m.From;
            }

            // Uses the same fallback rules as Convert, so the two directions behave the same for
            // unmatched values.
            if (this.FallbackBehavior == FallbackBehavior.ReturnUnsetValue)
            {
                return DependencyProperty.UnsetValue;
            }
            if (this.FallbackBehavior == FallbackBehavior.ReturnOriginalValue)
            {
                return value;
            }
            return this.FallbackValue;
        }
    }

    /// <summary>
    /// A single mapping between two values
    /// </summary>
    public class Mapping
    {
        private object from;
        private object to;

        /// <summary>
        /// Gets or sets from value.
        /// </summary>
        /// <value>
        /// From value.
        /// </value>
        [ConstructorArgument("from")]
        public object From
        {
            get { return from; }
            set { from = value; }
        }

        /// <summary>
        /// Gets or sets to value.
        /// </summary>
        /// <value>
        /// To value.
        /// </value>
        [ConstructorArgument("to")]
        public object To
        {
            get { return to; }
            set { to = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Mapping"/> class.
        /// </summary>
        public Mapping()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Mapping"/> class.
        /// </summary>
        /// <param name="from">The from.</param>
        /// <param name="to">To.</param>
        public Mapping(object from, object to)
        {
            From = from;
            To = to;
        }
    }
}
