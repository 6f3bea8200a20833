/*
 * Compares a fast and a slow Kaufman adaptive moving average and emits long and short signals when
 * they cross. The two averages are separate instances of the same indicator, and OnInitialize
 * configures each from its own price, period and two smoothing parameters. OnCalculate reads their
 * Kama series through FastKama and SlowKama, sets the crossing signals and trend flags, and then
 * calls SetBuySellTriggers.
 */
namespace SolnoTix.Algo.TradingSystems
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Indicators;
    using SolnoTix.Algo.Interfaces;
    using SolnoTix.Algo.Enums;

    [TradingSystem("Kaufman's Adaptive Moving Average (KAMA) Cross System",
                   "{C4274849-458A-4266-8658-7058F51DD5B6}",
                   Format = @"Kaufman's Adaptive Moving Average (KAMA) Cross System
Fast KAMA (%FastPriceType%,%FastPeriod%,%FastFsp%,%FastSsp%) = %FastKama%, Slow KAMA (%SlowPriceType%,%SlowPeriod%,%SlowFsp%,%SlowSsp%) = %SlowKama%",
       IsOverlay = true,
       Description = @"
Overview

This trading system uses fast and slow Kaufman`s Adaptive Moving Averages (KAMA`s) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast KAMA crosses above Slow KAMA

Long Exit = Fast KAMA crosses below Slow KAMA

Short Entry = Fast KAMA crosses below Slow KAMA

Short Exit = Fast KAMA crosses above Slow KAMA

")]
    public class KaufmansAdaptiveMovingAverageCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Built only from the Fast* parameters and independent of the slow instance, so the two
        /// lines differ only through their settings. With the defaults this is 5 periods against
        /// 10.
        /// </summary>
        private KaufmansAdaptiveMovingAverageIndicator _fastIndicator;
        private KaufmansAdaptiveMovingAverageIndicator _slowIndicator;
             
        [Parameter("Fast KAMA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }   

        [Parameter("Fast KAMA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
        public int FastPeriod { get; set; }

        /// <summary>
        /// Copied into the indicator's fsp member. All four smoothing parameters share a minimum of
        /// 2.
        /// </summary>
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
        /// Capped at 300, while the other three smoothing parameters allow up to 9999.
        /// </summary>
        [Parameter("Slow KAMA Slow Smoothing Constant", ParameterType.Integer, DefaultValue = 30, MinValue = 2, MaxValue = 300)]
        public int SlowSsp { get; set; }
      
        /// <summary>
        /// Reads through _fastIndicator, so it is usable only after OnInitialize has created that
        /// instance.
        /// </summary>
        [Output("Fast Kama", Color = Enums.OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries FastKama { get { return _fastIndicator.Kama; } }

        /// <summary>
        /// Same rule as FastKama, but reading through _slowIndicator.
        /// </summary>
        [Output("Slow Kama", Color = Enums.OutputColor.Red, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries SlowKama { get { return _slowIndicator.Kama; } }

        [Trigger("Kama Long Trend")]
        [Trend(Enums.Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries KamaLongTrend { get; set; }

        [Trigger("Kama Short Trend")]
        [Trend(Enums.Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries KamaShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The parameters are named with Fsp and Ssp, but the indicator members are lowercase
            // fsp and ssp. Each instance must take all four values from its own side's parameters.
            _fastIndicator =
                this.CreateIndicator<KaufmansAdaptiveMovingAverageIndicator>(
                i =>
                {
                    i.Period = FastPeriod;
                    i.PriceType = FastPriceType;
                    i.ssp = FastSsp;
                    i.fsp = FastFsp;
                });

            _slowIndicator =
                this.CreateIndicator<KaufmansAdaptiveMovingAverageIndicator>(
                i =>
                {
                    i.Period = SlowPeriod;
                    i.PriceType = SlowPriceType;
                    i.ssp = SlowSsp;
                    i.fsp = SlowFsp;
                });
        }

        protected override void OnCalculate(int index)
        {
            // The same pair is passed in swapped order: fast first for a long signal, slow first
            // for a short signal.
            LongSignal[index] = All.Cross(FastKama, SlowKama, index);
            ShortSignal[index] = All.Cross(SlowKama, FastKama, index);
            // Strict comparisons leave both trend flags false on a bar where the two averages are
            // equal, for example both at 101.5.
            KamaLongTrend[index] = FastKama[index] > SlowKama[index];
            KamaShortTrend[index] = FastKama[index] < SlowKama[index];
            // Called after both signals for this index have been written.
            SetBuySellTriggers(index);
        }
    }
}
