/*
 * Trigger-linked trend display: a vertical-line switch, a symbol and its color, a background
 * color, and a fill pattern exposed under two names.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface ITrend: ITriggerBase
    {
        bool ShowVerticalLines { get; }

        Symbol Symbol { get; }

        FillPattern Pattern { get; }

        FillPattern Patern { get; }

        OutputColor SymbolColor { get; }

        OutputColor BackgroundColor { get; }
    }
}
