/*
 * Trades zero-line crosses of a Moving Slope Rate of Change indicator shown in its own pane.
 * OnInitialize creates the indicator from the price and period parameters and a constant zero
 * series. OnCalculate compares the indicator's output against that series to set cross signals and
 * trend triggers, then calls SetBuySellTriggers.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(TradingSystemName,
        TradingSystemId,
        Format = TradingSystemFormat,
        IsOverlay = false,
        Description = TradingSystemDescription)]
    public class MovingSlopeRateOfChangeCrossSystem : ExtendedTradingSystem
    {
        private const string TradingSystemName = "Moving Slope Rate of Change Cross System";
        private const string TradingSystemId = "{2635B5A8-19E8-4B9A-87A9-859D9ECC93DC}";
        private const string TradingSystemFormat = @"Moving Slope Rate of Change Cross System 
MSROC (%Prc%,%Periods%) = %MSROC%";


        private const string TradingSystemDescription = @"
Overview

This trading system uses the Moving Slope Rate of Change (MSROC) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = MSROC crosses above zero

Long Exit = MSROC crosses below zero

Short Entry = MSROC crosses below zero

Short Exit = MSROC crosses above zero		
";

        /// <summary>
        /// Created in OnInitialize. The MSROC output reads through it, so that output cannot be
        /// used before initialization.
        /// </summary>
        private MovingSlopeRateofChangeIndicator _indicator;

        [Parameter("MSROC Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Prc { get; set; }

        /// <summary>
        /// Passed unchanged to the indicator. Unlike the other systems' period inputs, no MinValue
        /// is declared here.
        /// </summary>
        [Parameter("MSROC Periods",
            ParameterType.Integer,
            DefaultValue = 25)]
        public int Periods { get; set; }

        #region Outputs

        [Output("MSROC",
            Style = LineStyle.Solid,
            Thickness = 2,
            Color = OutputColor.DeepSkyBlue)]
        public IIndicatorDataSeries MSROC => _indicator.Msroc;

        [Output("MSROC Mid Level",
            Style = LineStyle.Points,
            Thickness = 1,
            Color = OutputColor.Black)]
        public IDataSeries MSROCMidLevel { get; private set; }

        #endregion Outputs

        [Trigger("MsRoc Long Trend")]
        public ITriggerDataSeries MsRocLongTrend { get; set; }

        [Trigger("MsRoc Short Trend")]
        public ITriggerDataSeries MsRocShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = this.CreateIndicator<MovingSlopeRateofChangeIndicator>(i =>
            {
                i.PriceType = Prc;
                i.Period = Periods;
            });

            // Constant zero line. It serves both as the plotted mid level and as the threshold the
            // crosses are measured against.
            MSROCMidLevel = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // Swapping the arguments flips the direction. MSROC over zero is long and zero over
            // MSROC is short.
            LongSignal[index] = All.Cross(MSROC, MSROCMidLevel, index);
            ShortSignal[index] = All.Cross(MSROCMidLevel, MSROC, index);

            // Strict comparisons leave both trend triggers false when MSROC is exactly zero.
            MsRocLongTrend[index] = MSROC[index] > MSROCMidLevel[index];
            MsRocShortTrend[index] = MSROC[index] < MSROCMidLevel[index];

            SetBuySellTriggers(index);
        }
    }
}
