/*
 * Integer parameter clamped to MinValue and MaxValue, formatted with no decimals and stepped by 1.
 */
using System.Globalization;
using SolnoTix;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.UI.ViewModels.Indicators.Parameters
{
    public class IntegerParameterModel : ParameterModel
    {
        internal const int IncrementValue = 1;

        public override object Value
        {
            get { return base.Value; }
            set { SetValue(value); }
        }
        public NumberFormatInfo FormatInfo { get; private set; }
        public object Increment { get; private set; }

        public IntegerParameterModel(IParameter parameter)
            : base(parameter)
        {
            FormatInfo = DataFormatter.GetNumberFormat(0);
            Increment = IncrementValue;
        }

        private void SetValue(object value)
        {
            var resultValue = (int) value;

            // A value inside the range is stored as the incoming object itself. With a max of 100,
            // an input of 150 stores the MaxValue object, 100. The value must be a boxed int for
            // the unboxing cast to succeed.
            base.Value = MaxValue != null && resultValue > (int) MaxValue ? MaxValue :
                MinValue != null && resultValue < (int) MinValue ? MinValue : value;
        }
    }
}
