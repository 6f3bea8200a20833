/*
 * Editable copy of an IParameter for the indicator dialog. Subclasses override Value to clamp or
 * convert what is assigned, and BarsForwardParameterModel adjusts MinValue after construction.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.UI.ViewModels.Indicators.Parameters
{
    public class ParameterModel : IParameter
    {
        public virtual object Value { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public object DefaultValue { get; }
        public string Name { get; }
        public int Order { get; }
        public string PropertyName { get; }
        public ParameterType Type { get; }
        public int NumberDecimalDigits { get; }
        public bool IsReadOnly { get; }
        public bool IsEnabled => !IsReadOnly;

        public ParameterModel(IParameter parameter)
        {
            // MinValue and MaxValue are copied before Value because Value is virtual. Subclass
            // overrides clamp against these bounds while this constructor runs, before their own
            // constructor bodies.
            MinValue = parameter.MinValue;
            MaxValue = parameter.MaxValue;
            DefaultValue = parameter.DefaultValue;
            Value = parameter.Value ?? DefaultValue;
            Name = parameter.Name;
            PropertyName = parameter.PropertyName;
            Type = parameter.Type;
            IsReadOnly = parameter.IsReadOnly;
            NumberDecimalDigits = parameter.NumberDecimalDigits;
            Order = parameter.Order;
        }
    }
}
