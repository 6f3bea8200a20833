/*
 * Signals long and short from crosses between the Double Stochastic Oscillator line and its signal
 * line. OnInitialize creates the oscillator with all five parameters, plus two constant series at
 * 80 and 20. OnCalculate uses only the two oscillator lines, so the 80 and 20 levels are output
 * but never affect a signal. The system is marked as not an overlay.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;
using System.Collections.Generic;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Double Stochastic Oscillator Cross System", "{329C5EEC-405E-402B-9303-EF284F60C1EC}",
        Format = @"Double Stochastic Oscillator Cross System
DSO (%KPeriod%,%SlPeriod%,%Mt%) = %DSt%, DSO Signal (%DPeriod%,%MtD%) = %DStD%",
        IsOverlay = false,
        Description = @"
Overview

This trading system uses the Double Stochastic Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = DSO crosses above its Signal Line

Long Exit = DSO crosses below its Signal Line

Short Entry = DSO crosses below its Signal Line

Short Exit = DSO crosses above its Signal Line
")]
    public class DoubleStochasticOscillatorCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Assigned in OnInitialize. DSt and DStD read through it, so reading them earlier would
        /// throw a NullReferenceException.
        /// </summary>
        private DoubleStochasticOscillatorIndicator _indicator;

        [Parameter("Double Stochastic Osc. %K Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 10)]
        public int KPeriod { get; set; }

        [Parameter("Double Stochastic Osc. %K Slowing Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 3)]
        public int SlPeriod { get; set; }

        [Parameter("Double Stochastic Osc. %K Slowing Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        [Parameter("Double Stochastic Osc. %D Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 3)]
        public int DPeriod { get; set; }

        [Parameter("Double Stochastic Osc. %D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtD { get; set; }

        [Output("DSO", Thickness = 1, Style = LineStyle.Solid, Color = OutputColor.Green)]
        public new IIndicatorDataSeries DSt => _indicator.DSt;

        [Output("DSO Signal", Thickness = 1, Style = LineStyle.Dash, Color = OutputColor.Green)]
        public new IIndicatorDataSeries DStD => _indicator.DStD;

        /// <summary>
        /// The private setters mean only code in this class, here OnInitialize, assigns these level
        /// lines.
        /// </summary>
        [Output("DSO OverBought Level", Thickness = 1, Style = LineStyle.Dash, Color = OutputColor.Red)]
        public new IDataSeries DStOBL { get; private set; }

        [Output("DSO OverSold Level", Thickness = 1, Style = LineStyle.Dash, Color = OutputColor.Red)]
        public new IDataSeries DStOSL { get; private set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // All oscillator parameters, including the slowing method, are passed to the indicator.
            _indicator = CreateIndicator<DoubleStochasticOscillatorIndicator>(i =>
            {
                i.KPeriod = KPeriod;
                i.Mt = Mt;
                i.MtD = MtD;
                i.DPeriod = DPeriod;
                i.SlPeriod = SlPeriod;
            });

            // These levels are fixed constants not tied to any parameter, so changing them means
            // editing these two values.
            DStOBL = CreateConstantSeries(80);
            DStOSL = CreateConstantSeries(20);
        }

        protected override void OnCalculate(int index)
        {
            // Argument order sets the direction: oscillator first for long, signal line first for
            // short. No check against the 80 or 20 levels is made.
            LongSignal[index] = All.Cross(DSt, DStD, index);
            ShortSignal[index] = All.Cross(DStD, DSt, index);

            // This is called after both signals for this index are written.
            SetBuySellTriggers(index);
        }
    }
}
