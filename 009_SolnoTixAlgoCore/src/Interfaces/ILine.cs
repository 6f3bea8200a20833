/*
 * Shared drawing settings for lines: style, color and thickness.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface ILine
    {
        LineStyle Style { get; }

        OutputColor Color { get; }

        int Thickness { get; }
    }
}
