/*
 * Groups the drawing template for each bar style. The filled and Heikin Ashi candlesticks use an
 * extended template, while Renko, point and figure, and line dot each have their own template
 * type.
 */
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Templates
{
    public interface IBarTypesTemplates
    {
        IExtendedBarTemplate JapaneseCandlestickFilled { get; }
        IBarTemplate JapaneseCandlestickHollow { get; }
        IExtendedBarTemplate HeikinAshiCandlestick { get; }
        IBarTemplate OhlcBar { get; }
        IBarTemplate Bar { get; }
        IBarTemplate Line { get; }
        IRenkoBarTemplate Renko { get; }
        IPointFigureBarTemplate PointFigure { get; }
        ILineDotTemplate LineDot { get; }
    }
}
