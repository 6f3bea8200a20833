/*
 * Trading signal stating direction, open or close, and whether it is hedged.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface ITrading : ITriggerBase
    {
        bool IsBuy { get; }
        bool IsOpen { get; }
        bool Hedge { get; }
    }
}
