/*
 * Trades crossings between two Hull moving averages that are configured independently.
 * OnInitialize creates both indicators from their own price, period and MA type. OnCalculate marks
 * entries where one line crosses the other, records which line is above as trend triggers and
 * passes the bar to SetBuySellTriggers. No state is kept between calls apart from the series
 * themselves.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;

namespace SolnoTix.Algo.TradingSystems
{
    /// <summary>
    /// This trading system uses fast and slow Hull Moving Averages to generate signals for potential trading opportunities.
    /// 
    /// The signals are generated using the following logic:
    /// 
    /// Long Entry = Fast Hull MA crosses above Slow Hull MA
    /// 
    /// Long Exit = Fast Hull MA crosses below Slow Hull MA
    /// 
    /// Short Entry = Fast Hull MA crosses below Slow Hull MA
    /// 
    /// Short Exit = Fast Hull MA crosses above Slow Hull MA
    /// 
    /// </summary>
    [TradingSystem("Hull Moving Average Cross System", "{9ADA2E69-6FCF-4FA9-A931-E57BC1FCC3D0}",
        Format = "Hull Moving Average Cross System\r\nFast Hull MA (%FastPriceType%,%FastPeriod%,%FastMAType%) = %FastHullMa%\r\nSlow Hull MA (%SlowPriceType%,%SlowPeriod%,%SlowMAType%) = %SlowHullMa%", IsOverlay = true,
        Description = "\r\nOverview\r\n\r\n" +
            "This trading system uses fast and slow Hull Moving Averages to generate signals for potential trading opportunities.\r\n\r\n" +
            "The signals are generated using the following logic:\r\n\r\n" +
            "Long Entry = Fast Hull MA crosses above Slow Hull MA\r\n\r\n" +
            "Long Exit = Fast Hull MA crosses below Slow Hull MA\r\n\r\n" +
            "Short Entry = Fast Hull MA crosses below Slow Hull MA\r\n\r\n" +
            "Short Exit = Fast Hull MA crosses above Slow Hull MA\r\n\r\n")]
    public class HullMovingAverageCrossSystem : ExtendedTradingSystem
    {
        #region Indicator

        private HullMovingAverageIndicator _fastIndicator;

        private HullMovingAverageIndicator _slowIndicator;

        #endregion

        #region Parameters

        [Parameter("Fast Hull MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }

        /// <summary>
        /// No upper bound, and nothing ties it to SlowPeriod; if it is set above the slow period,
        /// the "fast" line is the slower one and long and short entries swap roles.
        /// </summary>
        [Parameter("Fast Hull MA Periods", ParameterType.Integer, DefaultValue = 34, MinValue = 1)]
        public int FastPeriod { get; set; }

        /// <summary>
        /// Weighted by default for both lines; each line's type is set separately.
        /// </summary>
        [Parameter("Fast Hull MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Weighted)]
        public MovingAverageType FastMAType { get; set; }

        [Parameter("Slow Hull MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }

        [Parameter("Slow Hull MA Periods", ParameterType.Integer, DefaultValue = 50, MinValue = 1)]
        public int SlowPeriod { get; set; }

        [Parameter("Slow Hull MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Weighted)]
        public MovingAverageType SlowMAType { get; set; }

        #endregion

        #region Outputs

        /// <summary>
        /// Reads through _fastIndicator, so it is only valid after OnInitialize.
        /// </summary>
        [Output("Fast Hull MA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries FastHullMa => _fastIndicator.HMA;

        [Output("Slow Hull MA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries SlowHullMa => _slowIndicator.HMA;

        [Trigger("Hull Long Trend")]
        [Trend(Symbol.ArrowUp, OutputColor.DarkBlue)]
        public ITriggerDataSeries HullMaLongTrend { get; set; }

        [Trigger("Hull Short Trend")]
        [Trend(Symbol.ArrowDown, OutputColor.DarkRed)]
        public ITriggerDataSeries HullMaShortTrend { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each lambda assigns one side's parameters to its own indicator instance, so the two
            // lines never share settings.
            _fastIndicator = CreateIndicator<HullMovingAverageIndicator>(i =>
            {
                i.MAType = FastMAType;
                i.Period = FastPeriod;
                i.PriceType = FastPriceType;
            });

            _slowIndicator = CreateIndicator<HullMovingAverageIndicator>(i =>
            {
                i.MAType = SlowMAType;
                i.Period = SlowPeriod;
                i.PriceType = SlowPriceType;
            });
        }

        protected override void OnCalculate(int index)
        {
            // Argument order sets the direction: fast first means fast crossing above slow. For
            // example, fast 99 against slow 100 on the prior bar, then 101 against 100, gives a
            // long signal.
            LongSignal[index] = All.Cross(FastHullMa, SlowHullMa, index);

            ShortSignal[index] = All.Cross(SlowHullMa, FastHullMa, index);

            // Strict comparisons: on a bar where both averages are equal, neither trend trigger is
            // set.
            HullMaLongTrend[index] = FastHullMa[index] > SlowHullMa[index];

            HullMaShortTrend[index] = FastHullMa[index] < SlowHullMa[index];

            // Called last, after both signal series are written for this bar.
            SetBuySellTriggers(index);
        }
    }
}
