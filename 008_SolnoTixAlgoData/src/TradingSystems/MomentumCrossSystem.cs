/*
 * Builds a separate-pane trading system that measures one Momentum indicator against a zero line.
 * OnInitialize creates the indicator from Pr and Tpr and builds MomZero as a constant series of 0.
 * For each bar, OnCalculate tests crossings between Mom and MomZero for the two signals, compares
 * the two strictly for the trend triggers, and then calls SetBuySellTriggers.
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
    /// This trading system uses the Momentum indicator to generate signals for potential trading opportunities.
    /// 
    /// The signals are generated using the following logic:
    /// 
    /// Long Entry = Momentum crosses above zero
    /// 
    /// Long Exit = Momentum crosses below zero
    /// 
    /// Short Entry = Momentum crosses below zero
    /// 
    /// Short Exit = Momentum crosses above zero
    /// 
    /// </summary>

    [TradingSystem("Momentum Cross System",
                   "{F96692E7-608D-42D3-8A69-C21F43F871B6}",
                   Format = "Momentum Cross System\nMomentum (%Pr%,%Tpr%) = %Mom%",
                   IsOverlay = false,
                   Description = @"
Overview

This trading system uses the Momentum indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Momentum crosses above zero

Long Exit = Momentum crosses below zero

Short Entry = Momentum crosses below zero

Short Exit = Momentum crosses above zero
")]
    public class MomentumCrossSystem : ExtendedTradingSystem
    {
        private MomentumIndicator _indicator;

        [Parameter("Momentum Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        /// <summary>
        /// The attribute bounds the lookback to 1 through 9999 bars, and it is passed to the
        /// indicator's Period in OnInitialize.
        /// </summary>
        [Parameter("Momentum Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Tpr { get; set; }

        [Output("Momentum", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Mom
        {
            get { return _indicator.Momentum; }
        }

        /// <summary>
        /// Its only setter is private, and OnInitialize fills it with a constant 0 series so the
        /// crossings and comparisons can treat zero like any other series.
        /// </summary>
        [Output("Momentum Zero", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Black)]
        public SolnoTix.Algo.Interfaces.IDataSeries MomZero { get; private set; }

        [Trigger("Momentum Long Trend")]
        public Interfaces.ITriggerDataSeries MomLongTrend { get; set; }

        [Trigger("Momentum Short Trend")]
        public Interfaces.ITriggerDataSeries MomShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<MomentumIndicator>(i =>
            {
                i.PriceType = Pr;
                i.Period = Tpr;
            });

            // Without this line MomZero would stay null and the first OnCalculate would fail on
            // it.
            MomZero = CreateConstantSeries(0);
        }
        protected override void OnCalculate(int index)
        {
            LongSignal[index] = All.Cross(Mom, MomZero, index);
            // The arguments are the reverse of the long line's, so this checks the opposite
            // direction of crossing through zero.
            ShortSignal[index] = All.Cross(MomZero, Mom, index);

            // With a strict comparison, a bar where momentum is exactly 0 leaves both trend
            // triggers false.
            MomLongTrend[index] = Mom[index] > MomZero[index];
            MomShortTrend[index] = Mom[index] < MomZero[index];

            // Runs last, after both signals and trend triggers are written for this index.
            SetBuySellTriggers(index);
        }
    }
}
