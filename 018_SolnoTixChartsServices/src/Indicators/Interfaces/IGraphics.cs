/*
 * Symbol graphic drawn for a signal: shape, color, placement and size.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface IGraphics : ITriggerBase
    {
        Symbol Symbol { get; }
        OutputColor Color { get; }
        SymbolLocation Location { get; }
        SymbolSize SymbolSize { get; }
    }
}
