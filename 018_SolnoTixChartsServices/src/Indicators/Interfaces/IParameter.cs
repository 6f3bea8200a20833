/*
 * Describes one algorithm parameter: its range, default and current value, display order, type and
 * formatting.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface IParameter
    {
        object MinValue { get; }
        object MaxValue { get; }
        /// <summary>
        /// AlgorithmRunnerBase.Refresh seeds rebuilt adapters with these defaults, keyed by Name,
        /// and then overwrites them with the old Value where the name matches.
        /// </summary>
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
