/*
 * Adds chart display settings to the shared trigger fields: vertical lines, a colored symbol, and
 * a background fill pattern and color.
 */
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface ITrend: ITriggerBase
    {
        bool ShowVerticalLines { get; }
        Symbol Symbol { get; }
        FillPatern Patern { get; }
        OutputColor SymbolColor { get; }
        OutputColor BackgroundColor { get; }
    }
}
