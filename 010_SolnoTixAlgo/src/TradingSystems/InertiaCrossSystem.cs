/*
 * Turns the Inertia indicator into long and short signals by comparing it with a constant series
 * at 50. OnInitialize creates the indicator with the chosen period and smoothing type, then the
 * constant series. OnCalculate sets the crossing signals and trend flags for each bar and then
 * calls SetBuySellTriggers.
 */
namespace SolnoTix.Algo.TradingSystems
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Indicators;
    using SolnoTix.Algo.Interfaces;
    using SolnoTix.Algo.Enums;

    [TradingSystem("Inertia Cross System",
           "{D80C59D9-FC70-4288-97D1-9719BD5CC106}",
           Format =
           "Inertia Cross System\r\n" +           
           "Inertia (%Period%,%MAType%) = %Inertia%",
           IsOverlay = false,
           Description =@"
Overview

This trading system uses the Inertia indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Inertia crosses above 50

Long Exit = Inertia crosses below 50

Short Entry = Inertia crosses below 50

Short Exit = Inertia crosses above 50

")]
    public class InertiaCrossSystem : ExtendedTradingSystem
    {
        private InertiaIndicator _indicator;

        [Parameter("Inertia Periods",
            ParameterType.Integer,
            DefaultValue = 20,
            MinValue = 1,
            MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Inertia Smoothing Type",
            ParameterType.Enumeration,
            DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        [Output("Inertia", Color = Enums.OutputColor.Aqua, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries Inertia { get { return _indicator.Inertia; } }

        [Output("Inertia Mid Level", Color = Enums.OutputColor.Grey, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries InertiaMidLevel { get; private set; }

        [Trigger("Inertia Long Trend")]
        [Trend(Enums.Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries InertiaLongTrend { get; set; }

        [Trigger("Inertia Short Trend")]
        [Trend(Enums.Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries InertiaShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator =
                this.CreateIndicator<InertiaIndicator>(
                i => 
                { 
                    i.MAType = MAType;
                    i.Period = Period;
                });

            // The level is stored as a series so that All.Cross and the trend comparisons can
            // index it the same way as Inertia.
            InertiaMidLevel = CreateConstantSeries(50);
        }

        protected override void OnCalculate(int index)
        {
            // The same pair is passed in opposite order: Inertia first for the long signal, the
            // level first for the short signal.
            LongSignal[index] = All.Cross(Inertia, InertiaMidLevel, index);
            ShortSignal[index] = All.Cross(InertiaMidLevel, Inertia, index);
            // Trend flags use strict comparisons, so both are false on a bar where Inertia equals
            // exactly 50.
            InertiaLongTrend[index] = Inertia[index] > InertiaMidLevel[index];
            InertiaShortTrend[index] = Inertia[index] < InertiaMidLevel[index];
            // Runs after LongSignal and ShortSignal have been written for this index.
            SetBuySellTriggers(index);
        }
    }
}
