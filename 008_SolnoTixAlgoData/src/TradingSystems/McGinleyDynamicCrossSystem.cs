/*
 * Builds a chart-overlay trading system from two McGinley Dynamic indicators, one set up by the
 * fast price and periods parameters and one by the slow ones. OnInitialize creates both
 * indicators, and the two output properties expose their McGDynamic series. For each bar,
 * OnCalculate reads those two series: crossings between them set LongSignal and ShortSignal, a
 * strict comparison sets the two trend triggers, and SetBuySellTriggers runs last for that index.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Data.Indicators;
using IxneDor.Algo;

namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    /// 
    /// Overview
    /// 
    /// This trading system uses fast and slow McGinley Dynamic indicators to generate signals for potential trading opportunities.
    /// 
    /// The signals are generated using the following logic:
    /// 
    /// Long Entry = Fast McGinley Dynamic crosses above Slow McGinley Dynamic
    /// 
    /// Long Exit = Fast McGinley Dynamic crosses below Slow McGinley Dynamic
    /// 
    /// Short Entry = Fast McGinley Dynamic crosses below Slow McGinley Dynamic
    /// 
    /// Short Exit = Fast McGinley Dynamic crosses above Slow McGinley Dynamic
    /// 
    /// </summary>
    [TradingSystem("McGinley Dynamic Cross System",
                   "{8D742F76-CFCB-43BF-BC2F-3FE80D833A15}",
                   Format = "McGinley Dynamic Cross System\nFast Dynamic (%FastPrice%,%FastPeriods%) = %FastMcGDynamic%\nSlow Dynamic (%SlowPrice%,%SlowPeriods%) = %SlowMcGDynamic%",
                   IsOverlay = true,
                   Description = @"
Overview

This trading system uses fast and slow McGinley Dynamic indicators to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast McGinley Dynamic crosses above Slow McGinley Dynamic

Long Exit = Fast McGinley Dynamic crosses below Slow McGinley Dynamic

Short Entry = Fast McGinley Dynamic crosses below Slow McGinley Dynamic

Short Exit = Fast McGinley Dynamic crosses above Slow McGinley Dynamic

")]
    public class McGinleyDynamicCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Both fields stay null until OnInitialize runs, so every property and calculation that
        /// reads them depends on initialization coming first.
        /// </summary>
        private McGinleyDynamicIndicator _fastIndicator;
        private McGinleyDynamicIndicator _slowIndicator;

        [Parameter("Fast McGinley Dynamic Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPrice { get; set; }

        /// <summary>
        /// Unlike the Momentum periods parameter, neither periods parameter here declares a
        /// MinValue or MaxValue, and nothing checks that the fast value stays below the slow one.
        /// </summary>
        [Parameter("Fast McGinley Dynamic Periods", ParameterType.Integer, DefaultValue = 8)]
        public int FastPeriods { get; set; }

        [Parameter("Slow McGinley Dynamic Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPrice { get; set; }

        [Parameter("Slow McGinley Dynamic Periods", ParameterType.Integer, DefaultValue = 21)]
        public int SlowPeriods { get; set; }

        [Output("Fast McG. Dynamic", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkRed)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries FastMcGDynamic
        {
            // Reading this before OnInitialize dereferences a null field and throws
            // NullReferenceException.
            get { return _fastIndicator.McGDynamic; }
        }

        [Output("Slow McG. Dynamic", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkBlue)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries SlowMcGDynamic
        {
            get { return _slowIndicator.McGDynamic; }
        }

        [Trigger("McG. Dynamic Long Trend")]
        public Interfaces.ITriggerDataSeries McGDynamicLongTrend { get; set; }

        [Trigger("McG. Dynamic Short Trend")]
        public Interfaces.ITriggerDataSeries McGDynamicShortTrend { get; set; }

        protected override void OnInitialize()
        {
            // The base initialization runs before the indicators are created.
            base.OnInitialize();

            _fastIndicator = CreateIndicator<McGinleyDynamicIndicator>(i =>
            {
                i.Periods = FastPeriods;
                i.Price = FastPrice;
            });

            _slowIndicator = CreateIndicator<McGinleyDynamicIndicator>(i =>
            {
                i.Periods = SlowPeriods;
                i.Price = SlowPrice;
            });
        }

        protected override void OnCalculate(int index)
        {
            // On each bar the fast series is passed first here and the slow series first on the
            // next line.
            LongSignal[index] = All.Cross(FastMcGDynamic, SlowMcGDynamic, index);
            // Swapping the argument order makes ShortSignal the mirror test of LongSignal on the
            // same two series.
            ShortSignal[index] = All.Cross(SlowMcGDynamic, FastMcGDynamic, index);

            // The comparisons are strict, so on a bar where the two averages are equal both trend
            // triggers are false.
            McGDynamicLongTrend[index] = FastMcGDynamic[index] > SlowMcGDynamic[index];
            McGDynamicShortTrend[index] = FastMcGDynamic[index] < SlowMcGDynamic[index];

            // Runs after both signals and both trend triggers hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
