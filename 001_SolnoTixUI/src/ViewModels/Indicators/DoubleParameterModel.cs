namespace SolnoTix.UI.ViewModels.Indicators
{
    using System;
    using System.Globalization;


    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Charts.Services.Indicators.Interfaces;

    /// <summary>
    /// <see cref="ParameterModel"/> for double parameters
    /// </summary>
    public class DoubleParameterModel : ParameterModel
    {
        /// <summary>
        /// Gets or sets value of the decimal parameter
        /// </summary>
        public override object Value
        {
            get
            {
                return base.Value;
            }

            set
            {
                this.SetValue(value);
            }
        }

        /// <summary>
        /// Gets number foramt info from <see cref="IParameter"/> NumberDecimalDigits
        /// </summary>
        public NumberFormatInfo FormatInfo { get; private set; }

        /// <summary>
        /// Gets value of increment. Degree of 10 (in such way NumericUpDown will work correctly
        /// </summary>
        public object Increment { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleParameterModel"/> class.
        /// </summary>
        /// <param name="parameter">
        /// The parameter object                            .
        /// </param>
        public DoubleParameterModel(IParameter parameter) : base(parameter)
        {
            // Zero or negative decimal digits fall back to 4 decimals for display, but to 0.01 for
            // the step below, so the two defaults differ.
            this.FormatInfo = DataFormatter.GetNumberFormat(parameter.NumberDecimalDigits > 0 ? parameter.NumberDecimalDigits : 4);
            // The step is one unit in the last decimal place. For example, 3 digits gives 0.001.
            this.Increment = parameter.NumberDecimalDigits > 0 ? 1 / Math.Pow(10, parameter.NumberDecimalDigits) : 0.01;
        }

        /// <summary>
        /// Casting value to double and check is the new value is in range (if not -> set max or min value of the parameter
        /// </summary>
        /// <param name="value">The value of item in property grid collection.</param>
        private void SetValue(object value)
        {
            // A value that cannot be converted throws. A null value converts to 0.
            var newValue = Convert.ToDouble(value);
            var max = Convert.ToDouble(this.MaxValue);
            var min = Convert.ToDouble(this.MinValue);
            // Values are clamped to the range. With Min 1 and Max 10, 15 becomes 10 and -2 becomes
            // 1. A null bound is not checked.
            base.Value = this.MaxValue != null && newValue > max ? max : (this.MinValue != null && newValue < min ? min : newValue);
        }
    }
}
