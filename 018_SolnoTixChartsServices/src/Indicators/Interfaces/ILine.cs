/*
 * Style, color and thickness shared by drawn lines.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface ILine
    {
        LineStyle Style { get; }
        OutputColor Color { get; }
        int Thickness { get; }
    }
}
