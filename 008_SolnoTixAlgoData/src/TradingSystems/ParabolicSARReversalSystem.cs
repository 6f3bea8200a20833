/*
 * Trades reversals between the close price and a Parabolic SAR drawn over the price chart.
 * OnInitialize creates the close series and the SAR indicator with the step and maximum inputs.
 * OnCalculate crosses close against the SAR for the entry signals, sets trend triggers from which
 * side close is on, and then calls SetBuySellTriggers.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(TradingSystemName,
        TradingSystemId,
        Format = TradingSystemFormat,
        IsOverlay = true,
        Description = TradingSystemDescription)]
    public class ParabolicSARReversalSystem : ExtendedTradingSystem
    {
        private const string TradingSystemName = "Parabolic SAR Reversal System";
        private const string TradingSystemId = "{690DF94F-121F-4591-9427-B4B220ED3587}";
        private const string TradingSystemFormat = @"Parabolic SAR Reversal System
PSAR (%Step%,%Maximum%) = %SR%";

        private const string TradingSystemDescription = @"
Overview

This trading system uses the Parabolic SAR to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Close price crosses above the Parabolic SAR

Long Exit = Close price crosses below the Parabolic SAR

Short Entry = Close price crosses below the Parabolic SAR

Short Exit = Close price crosses above the Parabolic SAR

";

        private IDataSeries _c;
        private ParabolicSARIndicator _indicator;

        /// <summary>
        /// Passed to the indicator; the declared bounds keep it between 0.001 and 0.1.
        /// </summary>
        [Parameter("Parabolic SAR Step",
            ParameterType.Double,
            DefaultValue = 0.02,
            MinValue = 0.001,
            MaxValue = 0.1)]
        public double Step { get; set; }

        [Parameter("Parabolic SAR Maximum",
            ParameterType.Double,
            DefaultValue = 0.2,
            MinValue = 0.01,
            MaxValue = 1)]
        public double Maximum { get; set; }

        #region Outputs

        [Output("Parabolic SAR",
            Style = LineStyle.Points,
            Thickness = 2,
            Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries SR => _indicator.SR;

        #endregion Outputs

        [Trigger("PSAR Long Trend")]
        public ITriggerDataSeries PsarLongTrend { get; set; }

        [Trigger("PSAR Short Trend")]
        public ITriggerDataSeries PsarShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Close is the only price compared against the SAR for both signals and trend
            // triggers.
            _c = CreateSeries(DataSeriesType.Close);

            _indicator = this.CreateIndicator<ParabolicSARIndicator>(i =>
            {
                i.Maximum = Maximum;
                i.Step = Step;
            });
        }

        protected override void OnCalculate(int index)
        {
            // Close crossing over the SAR is the long signal; the swapped call gives the short
            // one.
            LongSignal[index] = All.Cross(_c, SR, index);
            ShortSignal[index] = All.Cross(SR, _c, index);

            // When close equals the SAR exactly, both trend triggers are false.
            PsarLongTrend[index] = _c[index] > SR[index];
            PsarShortTrend[index] = _c[index] < SR[index];

            SetBuySellTriggers(index);
        }
    }
}
