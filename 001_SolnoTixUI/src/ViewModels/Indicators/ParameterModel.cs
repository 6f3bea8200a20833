/*
 * Copies an IParameter's limits, default, value and display settings into an editable model. Its
 * Value starts as the parameter's value or, when that is null, its default. The integer variant
 * sends every assignment through a conversion and clamp. The bars-forward variant raises its
 * minimum to at least zero.
 */
using System;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.UI.ViewModels.Indicators
{
    public class ParameterModel : IParameter
    {
        public object MinValue { get; set; }

        public object MaxValue { get; set; }

        public object DefaultValue { get; private set; }

        public virtual object Value { get; set; }

        public string Name { get; private set; }

        public int Order { get; private set; }

        public string PropertyName { get; private set; }

        public ParameterType Type { get; private set; }

        public int NumberDecimalDigits { get; private set; }

        public bool IsReadOnly { get; private set; }
        
        public bool IsEnabled { get { return !IsReadOnly; } }

        public ParameterModel(IParameter parameter)
        {
            MinValue = parameter.MinValue;
            MaxValue = parameter.MaxValue;
            DefaultValue = parameter.DefaultValue;
            // Value is virtual, so in the integer models this assignment already runs the
            // converting, clamping setter. When both the value and the default are null,
            // Convert.ToInt32 turns null into 0 before clamping.
            Value = parameter.Value ?? DefaultValue;
            Name = parameter.Name;
            PropertyName = parameter.PropertyName;
            Type = parameter.Type;
            IsReadOnly = parameter.IsReadOnly;
            NumberDecimalDigits = parameter.NumberDecimalDigits;
            Order = parameter.Order;
        }
    }

    public class IntegerParameterModel : ParameterModel
    {
        public override object Value
        {
            get { return base.Value; }
            set
            {
                SetValue(value);
            }
        }

        public System.Globalization.NumberFormatInfo FormatInfo { get; private set; }

        public object Increment { get; private set; }

        public IntegerParameterModel(IParameter parameter)
            : base(parameter)
        {
            FormatInfo = DataFormatter.GetNumberFormat(0);
            Increment = 1;
        }

        private void SetValue(object value)
        {
            // The editor's text or number is converted, as the double model does; MinValue and
            // MaxValue are boxed ints. Out-of-range values clamp, e.g. Max 10 and value 15 gives 10.
            var val = Convert.ToInt32(value);
            base.Value = MaxValue != null && val > (int)MaxValue
                ? MaxValue
                : MinValue != null && val < (int)MinValue
                    ? MinValue
                    : val;
        }
    }

    public class BarsForwardParameterModel : IntegerParameterModel
    {
        public BarsForwardParameterModel(IParameter parameter)
            : base(parameter)
        {
            // This runs after the base constructor, so the starting value was clamped against the
            // old minimum and the raised floor applies only to later assignments. For example,
            // with Min -5 and value -3, the value stays -3 until the next set.
            if (MinValue == null || (int)MinValue < 0)
                MinValue = 0;
        }
    }
}
