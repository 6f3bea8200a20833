/*
 * Produces crossover signals from a smoothed kurtosis line against a constant zero series.
 * OnInitialize forwards the six parameters to a KurtosisIndicator and builds the zero series.
 * OnCalculate then compares the indicator's Fsk output with that series on each bar to set the
 * long and short signals and two trend flags before calling SetBuySellTriggers.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Kurtosis Cross System", "{5579FA3D-39E4-4E60-8582-B6DAED1F35E8}", IsOverlay = false,
        Format = @"Kurtosis Cross System
Kurtosis (%kprc%,%kper%,%fkper%,%fkmat%,%fskper%,%fskmat%) = %fsk%",
Description = @"
Overview

This trading system uses the Kurtosis indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Kurtosis indicator crosses above zero

Long Exit = Kurtosis indicator crosses below zero

Short Entry = Kurtosis indicator crosses below zero

Short Exit = Kurtosis indicator crosses above zero

")]
    public class KurtosisCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Only read through the Fsk getter, which dereferences it, so Fsk is unusable until
        /// OnInitialize has run.
        /// </summary>
        private KurtosisIndicator _indicator;

        [Parameter("Kurtosis Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Kprc { get; set; }

        [Parameter("Kurtosis Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public Int32 Kper { get; set; }

        [Parameter("Kurtosis Smoothing Periods", ParameterType.Integer, DefaultValue = 66, MinValue = 1, MaxValue = 9999)]
        public Int32 Fkper { get; set; }

        [Parameter("Kurtosis Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType Fkmat { get; set; }

        [Parameter("Kurtosis Double Smoothing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public Int32 Fskper { get; set; }

        [Parameter("Kurtosis Double Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Fskmat { get; set; }

        [Output("Fsk", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.LightBlue)]
        public IIndicatorDataSeries Fsk
        {
            get { return _indicator.Fsk; }
        }

        /// <summary>
        /// A series of zeros created in OnInitialize; it serves both as the plotted zero line and
        /// as the second operand for All.Cross.
        /// </summary>
        [Output("Kurtosis Zero Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries FskZero { get; private set; }

        [Trigger("Kurtosis Long Trend")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries FskLongTrend { get; set; }

        [Trigger("Kurtosis Short Trend")]
        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries FskShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<KurtosisIndicator>(i =>
            {
                i.Kper = Kper;
                i.Kprc = Kprc;
                i.Fkmat = Fkmat;
                i.Fkper = Fkper;
                i.Fskmat = Fskmat;
                i.Fskper = Fskper;
            });
            FskZero = CreateConstantSeries(0);
        }

        protected override void OnCalculate(Int32 index)
        {
            // Swapping the operands gives the opposite direction: Fsk moving from below to above
            // zero sets LongSignal, and from above to below sets ShortSignal, matching the entry
            // rules in the description.
            LongSignal[index] = All.Cross(Fsk, FskZero, index);
            ShortSignal[index] = All.Cross(FskZero, Fsk, index);

            // Trend flags use strict comparisons, so a bar where Fsk is exactly 0 sets neither;
            // for example Fsk = 0.4 sets only FskLongTrend, and Fsk = -0.4 only FskShortTrend.
            FskLongTrend[index] = Fsk[index] > FskZero[index];
            FskShortTrend[index] = Fsk[index] < FskZero[index];

            SetBuySellTriggers(index);
        }
    }
}
