namespace SolnoTix.Charts.Templates.Interfaces.Bars
{
    /// <summary>
    /// Represents a group a <see cref="IBarTypesTemplates">templates</see> for <see cref="Enums.ChartType">chart types</see>.
    /// </summary>
    public interface IBarTypesTemplates
    {
        /// <summary>
        /// Gets the template for the <see cref="Enums.ChartType.JapaneseCandlestickFilled">japanese candlestick (filled)</see> chart type.
        /// </summary>
        IExtendedBarTemplate JapaneseCandlestickFilled
        {
            // The filled candlestick, Heikin Ashi and Renko types also carry border colors through
            // IExtendedBarTemplate.
            get;
        }

        /// <summary>
        /// Gets the template for the <see cref="Enums.ChartType.JapaneseCandlestickHollow">japanese candlestick (hollow)</see> chart type.
        /// </summary>
        IBarTemplate JapaneseCandlestickHollow
        {
            get;
        }

        /// <summary>
        /// Gets the template for the <see cref="Enums.ChartType.HeikinAshiCandlestick">heikin ashi candlestick</see> chart type.
        /// </summary>
        IExtendedBarTemplate HeikinAshiCandlestick
        {
            get;
        }

        /// <summary>
        /// Gets the template for the <see cref="Enums.ChartType.OhlcBar">ohlc bar</see> chart type.
        /// </summary>
        IBarTemplate OhlcBar
        {
            get;
        }

        /// <summary>
        /// Gets the template for the <see cref="Enums.ChartType.Bar">bar</see> chart type.
        /// </summary>
        IBarTemplate Bar
        {
            get;
        }

        /// <summary>
        /// Gets the template for the <see cref="Enums.ChartType.Line">line</see> chart type.
        /// </summary>
        IBarTemplate Line
        {
            get;
        }

        /// <summary>
        /// Gets the template for the <see cref="Enums.ChartType.Renko">renko</see> chart type.
        /// </summary>
        IRenkoBarTemplate Renko
        {
            get;
        }

        /// <summary>
        /// Gets the template for the <see cref="Enums.ChartType.PointFigure">point and figure</see> chart type.
        /// </summary>
        IPointFigureBarTemplate PointFigure
        {
            get;
        }

        /// <summary>
        /// Gets the template for the <see cref="Enums.ChartType.LineDot">line of dots</see> chart type.
        /// </summary>
        ILineDotTemplate LineDot
        {
            get;
        }
    }
}
