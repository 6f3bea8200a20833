/*
 * Builds two independently configured Kaufman's Adaptive Moving Average indicators, a fast one and
 * a slow one. Each gets its own price type, period and pair of smoothing constants. On every bar
 * the crossing of the fast line over or under the slow line sets the long or short signal. Two
 * trend triggers record which line is higher. The base class's SetBuySellTriggers then converts
 * the signals into trade triggers. The labels "fast" and "slow" only decide which indicator is
 * passed first to the cross. Nothing in this code forces the fast settings to be shorter than the
 * slow ones.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Kaufman's Adaptive Moving Average (KAMA) Cross System"
        , "{C4274849-458A-4266-8658-7058F51DD5B6}"
        , Format = "Kaufman's Adaptive Moving Average (KAMA) Cross System\n" +
        "Fast KAMA (%FastPriceType%,%FastPeriod%,%FastFsp%,%FastSsp%) = %FastKama%, Slow KAMA (%SlowPriceType%,%SlowPeriod%,%SlowFsp%,%SlowSsp%) = %SlowKama%",
        IsOverlay = true,
        Description =
                    "\n" +
                    "Overview\n" +
                    "\n" +
                    "This trading system uses fast and slow Kaufman`s Adaptive Moving Averages (KAMA`s) to generate signals for potential trading opportunities.\n" +
                    "\n" +
                    "The signals are generated using the following logic:\n" +
                    "\n" +
                    "Long Entry = Fast KAMA crosses above Slow KAMA\n" +
                    "\n" +
                    "Long Exit = Fast KAMA crosses below Slow KAMA\n" +
                    "\n" +
                    "Short Entry = Fast KAMA crosses below Slow KAMA\n" +
                    "\n" +
                    "Short Exit = Fast KAMA crosses above Slow KAMA\n" +
                    "\n")]
    public class KaufmansAdaptiveMovingAverageCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Two separate instances that share no state, so each follows only its own parameter set.
        /// </summary>
        private KaufmansAdaptiveMovingAverageIndicator _fastIndicator;
        private KaufmansAdaptiveMovingAverageIndicator _slowIndicator;

        [Parameter("Fast KAMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }

        /// <summary>
        /// Periods have a minimum of 1 but no maximum, unlike the smoothing constants.
        /// </summary>
        [Parameter("Fast KAMA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
        public int FastPeriod { get; set; }

        [Parameter("Fast KAMA Fast Smoothing Constant", ParameterType.Integer, DefaultValue = 2, MinValue = 2, MaxValue = 9999)]
        public int FastFsp { get; set; }

        [Parameter("Fast KAMA Slow Smoothing Constant", ParameterType.Integer, DefaultValue = 30, MinValue = 2, MaxValue = 9999)]
        public int FastSsp { get; set; }

        [Parameter("Slow KAMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }

        [Parameter("Slow KAMA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int SlowPeriod { get; set; }

        [Parameter("Slow KAMA Fast Smoothing Constant", ParameterType.Integer, DefaultValue = 2, MinValue = 2, MaxValue = 9999)]
        public int SlowFsp { get; set; }

        /// <summary>
        /// The slow KAMA's slow smoothing constant is limited to the range 2 to 300. Every other
        /// smoothing constant here allows values up to 9999.
        /// </summary>
        [Parameter("Slow KAMA Slow Smoothing Constant", ParameterType.Integer, DefaultValue = 30, MinValue = 2, MaxValue = 300)]
        public int SlowSsp { get; set; }

        [Output("Fast Kama", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries FastKama => _fastIndicator.Kama;

        [Output("Slow Kama", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries SlowKama => _slowIndicator.Kama;

        [Trigger("Kama Long Trend")]
        public ITriggerDataSeries KamaLongTrend { get; set; }

        [Trigger("Kama Short Trend")]
        public ITriggerDataSeries KamaShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each setting is copied into the indicator's matching property: the Fsp values go to
            // fsp and the Ssp values go to ssp.
            _fastIndicator = CreateIndicator<KaufmansAdaptiveMovingAverageIndicator>(i =>
            {
                i.Period = FastPeriod;
                i.PriceType = FastPriceType;
                i.ssp = FastSsp;
                i.fsp = FastFsp;
            });

            _slowIndicator = CreateIndicator<KaufmansAdaptiveMovingAverageIndicator>(i =>
            {
                i.Period = SlowPeriod;
                i.PriceType = SlowPriceType;
                i.ssp = SlowSsp;
                i.fsp = SlowFsp;
            });
        }

        protected override void OnCalculate(int index)
        {
            // The argument order sets the direction, so the two signals use the same pair of
            // series swapped. On a bar without a crossing, both are false.
            LongSignal[index] = All.Cross(FastKama, SlowKama, index);
            ShortSignal[index] = All.Cross(SlowKama, FastKama, index);

            // The comparisons are strict. If both KAMAs are equal, for example 1.2500 and 1.2500,
            // neither trend trigger is set.
            KamaLongTrend[index] = FastKama[index] > SlowKama[index];
            KamaShortTrend[index] = FastKama[index] < SlowKama[index];

            // Runs after both signals for this index are written, because it reads them.
            SetBuySellTriggers(index);
        }
    }
}
