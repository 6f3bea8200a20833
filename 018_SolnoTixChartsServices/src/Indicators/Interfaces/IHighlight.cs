/*
 * Signal shown as a highlight in a single color.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface IHighlight : ITriggerBase
    {
        OutputColor Color { get; }
    }
}
