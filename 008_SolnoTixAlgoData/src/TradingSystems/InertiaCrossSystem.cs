/*
 * Compares an Inertia indicator against a constant series of 50 to raise long and short signals on
 * each crossing. Two trend triggers report which side of 50 the indicator is on for each bar. The
 * base class's SetBuySellTriggers then turns the signals into trade triggers, so it runs last,
 * after both signals are set.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Inertia Cross System"
    , "{D80C59D9-FC70-4288-97D1-9719BD5CC106}"
    , Format = "Inertia Cross System\n" +
    "Inertia (%Period%,%MAType%) = %Inertia%"
    , IsOverlay = false
    , Description =
                "\n" +
                "Overview\n" +
                "\n" +
                "This trading system uses the Inertia indicator to generate signals for potential trading opportunities.\n" +
                "\n" +
                "The signals are generated using the following logic:\n" +
                "\n" +
                "Long Entry = Inertia crosses above 50\n" +
                "\n" +
                "Long Exit = Inertia crosses below 50\n" +
                "\n" +
                "Short Entry = Inertia crosses below 50\n" +
                "\n" +
                "Short Exit = Inertia crosses above 50\n" +
                "\n")]
    public class InertiaCrossSystem : ExtendedTradingSystem
    {
        private InertiaIndicator _indicator;

        [Parameter("Inertia Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Inertia Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        [Output("Inertia", Color = OutputColor.Teal, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries Inertia => _indicator.Inertia;

        /// <summary>
        /// Set once in OnInitialize to a constant 50 series. It is plotted and also serves as the
        /// reference line for both crosses.
        /// </summary>
        [Output("Inertia Mid Level", Color = OutputColor.Gray, Style = LineStyle.Dash)]
        public IDataSeries InertiaMidLevel { get; private set; }

        [Trigger("Inertia Long Trend")]
        public ITriggerDataSeries InertiaLongTrend { get; set; }

        [Trigger("Inertia Short Trend")]
        public ITriggerDataSeries InertiaShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<InertiaIndicator>(i =>
            {
                i.MAType = this.MAType;
                i.Period = this.Period;
            });

            InertiaMidLevel = CreateConstantSeries(50.0);
        }

        protected override void OnCalculate(int index)
        {
            // Swapping the argument order gives the opposite direction. On a bar with no crossing,
            // both signals are false.
            LongSignal[index] = All.Cross(Inertia, InertiaMidLevel, index);
            ShortSignal[index] = All.Cross(InertiaMidLevel, Inertia, index);

            // The comparisons are strict. At exactly 50, for example Inertia 50.0, both trend
            // triggers are false, and at 50.1 only the long trend is true.
            InertiaLongTrend[index] = Inertia[index] > InertiaMidLevel[index];
            InertiaShortTrend[index] = Inertia[index] < InertiaMidLevel[index];

            // Called after both signals are written for this index, because it reads them.
            SetBuySellTriggers(index);
        }
    }
}
