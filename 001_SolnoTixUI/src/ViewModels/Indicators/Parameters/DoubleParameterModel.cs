/*
 * Numeric parameter stored as a double and clamped to MinValue and MaxValue on every assignment.
 * NumberDecimalDigits chooses its display format and spin step.
 */
using System;
using System.Globalization;
using SolnoTix;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.UI.ViewModels.Indicators.Parameters
{
    public class DoubleParameterModel : ParameterModel
    {
        internal const double SmallIncrementValue = 0.0001;
        internal const double IncrementValue = 0.01;
        internal const int DefaultNumberDecimalDigits = 4;

        public override object Value
        {
            get { return base.Value; }
            set { SetValue(value); }
        }
        public NumberFormatInfo FormatInfo { get; private set; }
        public object Increment { get; private set; }

        public DoubleParameterModel(IParameter parameter)
            : base(parameter)
        {
            // With 2 digits the format uses 2 decimals and the step is 0.0001; with 0 or fewer
            // digits it uses 4 decimals and the step is 0.01.
            FormatInfo = DataFormatter.GetNumberFormat(parameter.NumberDecimalDigits > 0 ? parameter.NumberDecimalDigits : DefaultNumberDecimalDigits);
            Increment = parameter.NumberDecimalDigits > 0 ? SmallIncrementValue : IncrementValue;
        }

        private void SetValue(object value)
        {
            var resultValue = Convert.ToDouble(value);
            var maxValue = Convert.ToDouble(MaxValue);
            var minValue = Convert.ToDouble(MinValue);

            // With a max of 10, an input of 12 gives 10; with a min of 1, an input of 0.5 gives 1;
            // a null bound is not applied.
            base.Value = MaxValue != null && resultValue > maxValue ? maxValue : MinValue != null && resultValue < minValue ? minValue : resultValue;
        }
    }
}
