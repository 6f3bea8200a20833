/*
 * One algorithm parameter: its limits and default as untyped objects, current value, display name
 * and order, source property, parameter type, decimal digits and read-only flag.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface IParameter
    {
        object MinValue { get; }

        object MaxValue { get; }

        object DefaultValue { get; }

        object Value { get; }

        string Name { get; }

        int Order { get; }

        string PropertyName { get; }

        ParameterType Type { get; }

        int NumberDecimalDigits { get; }

        bool IsReadOnly { get; }
    }
}
