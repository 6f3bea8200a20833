/*
 * Nullable numeric property item that clamps assigned values into MinValue..MaxValue. It defaults
 * to the range 0 to 100 with a step of 1, and its number format has no decimal digits.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    public class NumericPropertyItem : PropertyItem<double?>
    {
        private const int NumberDecimalDigits = 0;

        private const int DefaultMinValue = 0;
        private const int DefaultMaxValue = 100;
        private const int DefaultIncrement = 1;

        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public double Increment { get; set; }

        public System.Globalization.NumberFormatInfo FormatInfo { get; set; }

        public override double? Value
        {
            get { return base.Value; }
            set
            {
                // Comparisons with null are false, so null passes through unclamped. With the
                // defaults, 150 becomes 100 and -5 becomes 0. The minimum is checked first, so if
                // MinValue exceeds MaxValue, every non-null value ends up as MaxValue.
                if (value < MinValue)
                {
                    value = MinValue;
                }

                if (value > MaxValue)
                {
                    value = MaxValue;
                }

                base.Value = value;
            }
        }

        public NumericPropertyItem(ILocalizationRegistry localizationRegistry, System.Func<double?> getter, System.Action<double?> setter, string name, double? defaultValue = null)
            : base(localizationRegistry, getter, setter, name, defaultValue)
        {
            // The format uses zero decimal digits. Callers may replace FormatInfo or the range
            // after construction, as the data inspection adapter does with MinValue.
            FormatInfo = SolnoTix.DataFormatter.GetNumberFormat(NumberDecimalDigits);
            MaxValue = DefaultMaxValue;
            MinValue = DefaultMinValue;
            Increment = DefaultIncrement;
        }
    }
}
