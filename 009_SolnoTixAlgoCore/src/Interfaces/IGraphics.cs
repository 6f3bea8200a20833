/*
 * Trigger-linked chart marker described by a symbol, color, location and size.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface IGraphics: ITriggerBase
    {
        Symbol Symbol { get; }

        OutputColor Color { get; }

        SymbolLocation Location { get; }

        SymbolSize SymbolSize { get; }
    }
}
