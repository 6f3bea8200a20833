/*
 * Builds two Chande VIDYA indicators, a fast and a slow one, each with its own price, CMO-period
 * and VIDYA-period settings, and trades where the two lines cross. OnInitialize must run first,
 * because the FastVidya and SlowVidya outputs read straight from the indicator instances it
 * creates. On each bar, OnCalculate turns a cross of the fast line above the slow one into a long
 * signal and the reverse cross into a short signal. It then marks which line is on top as trend
 * triggers and hands off to SetBuySellTriggers.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems {
    [
        TradingSystem(
            "Chande's VIDYA Cross System",
            "{F71B5612-215D-49DA-B009-D0AA89AAD4FE}",
            Format = "Chande's VIDYA Cross System\r\nFast VIDYA (%FastPrice%,%FastPeriod%,%FastPds%) = %FastVidya%\r\nSlow VIDYA (%SlowPrice%,%SlowPeriod%,%SlowPds%) = %SlowVidya%",
            IsOverlay = true,
            Description = @"
Overview

This trading system uses fast and slow Chande Variable Index Dynamic Averages (a.k.a. VIDYA`s) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast VIDYA crosses above Slow VIDYA

Long Exit = Fast VIDYA crosses below Slow VIDYA

Short Entry = Fast VIDYA crosses below Slow VIDYA

Short Exit = Fast VIDYA crosses above Slow VIDYA
		
")]
    public class ChandesVIDYACrossSystem : ExtendedTradingSystem {        
        /// <summary>
        /// Both lines come from the same indicator type; only the parameters copied in OnInitialize
        /// tell them apart.
        /// </summary>
        private ChandesVariableIndexDynamicAverageIndicator _fastIndicator;
        private ChandesVariableIndexDynamicAverageIndicator _slowIndicator;

        #region StaticParameters
        [Parameter(
            "Fast VIDYA Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPrice { get; set; }

        /// <summary>
        /// Both CMO period settings have a lower bound of 3, while the VIDYA period settings accept
        /// 1 and up; all four are capped at 9999.
        /// </summary>
        [Parameter(
            "Fast CMO Periods",
            ParameterType.Integer,
            DefaultValue = 9,
            MinValue = 3,
            MaxValue = 9999)]
        public int FastPeriod { get; set; }

        [Parameter(
            "Fast VIDYA Periods",
            ParameterType.Integer,
            DefaultValue = 8,
            MinValue = 1,
            MaxValue = 9999)]
        public int FastPds { get; set; }

        [Parameter(
            "Slow VIDYA Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPrice { get; set; }

        [Parameter(
            "Slow CMO Periods",
            ParameterType.Integer,
            DefaultValue = 9,
            MinValue = 3,
            MaxValue = 9999)]
        public int SlowPeriod { get; set; }

        [Parameter(
            "Slow VIDYA Periods",
            ParameterType.Integer,
            DefaultValue = 21,
            MinValue = 1,
            MaxValue = 9999)]
        public int SlowPds { get; set; }
        #endregion

        #region Outputs
        /// <summary>
        /// Returns the fast instance's Vidya series directly, so it can only be used after
        /// OnInitialize has assigned _fastIndicator.
        /// </summary>
        [Output(
            "Fast Chande's VIDYA",
            Style = LineStyle.Solid,
            Thickness = 2,
            Color = OutputColor.Blue)]
        public IIndicatorDataSeries FastVidya { get { return _fastIndicator.Vidya; } }

        [Output(
            "Slow Chande's VIDYA",
            Style = LineStyle.Solid,
            Thickness = 2,
            Color = OutputColor.Red)]
        public IIndicatorDataSeries SlowVidya { get { return _slowIndicator.Vidya; } }
        #endregion

        #region Triggers
        [Trigger("Chande's VIDYA Long Trend")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries VidyaLongTrend { get; set; }

        [Trigger("Chande's VIDYA Short Trend")]
        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries VidyaShortTrend { get; set; }
        #endregion
        #region Overrides Functions
        protected override void OnInitialize() {
            base.OnInitialize();

            // Create indicator instances.
            _fastIndicator = CreateIndicator<ChandesVariableIndexDynamicAverageIndicator>(
                e => {
                    e.Period    = FastPeriod;
                    e.PriceType = FastPrice;
                    e.pds       = FastPds;
                    // Both instances set TsMode to true, so the two lines differ only in price,
                    // CMO periods and VIDYA periods; with the defaults that is 9/8 against 9/21.
                    e.TsMode    = true;
                });

            _slowIndicator = CreateIndicator<ChandesVariableIndexDynamicAverageIndicator>(
                e => {
                    e.Period   = SlowPeriod;
                    e.PriceType = SlowPrice;
                    e.pds      = SlowPds;
                    e.TsMode   = true;
                });
        }

        protected override void OnCalculate(int index) {
            // Generate entry signals.
            LongSignal[index]   = All.Cross(FastVidya, SlowVidya, index);
            // The arguments are swapped from the line above, and the order sets the direction: the
            // first series crossing above the second. So this fires when the fast line drops below
            // the slow one.
            ShortSignal[index]  = All.Cross(SlowVidya, FastVidya, index);

            // Generate trend triggers.
            VidyaLongTrend[index]   = FastVidya[index] > SlowVidya[index];
            // When the two lines are exactly equal, neither trend trigger is set for the bar.
            VidyaShortTrend[index]  = FastVidya[index] < SlowVidya[index];

            // Called after this bar's LongSignal and ShortSignal are written, so it sees their
            // current values.
            SetBuySellTriggers(index);
        } 
        #endregion
    }
}
