/*
 * A trading system that signals long when the Aroon Oscillator crosses up through a constant zero
 * series and short when it crosses down. It then hands both signals to SetBuySellTriggers.
 * OnInitialize creates the oscillator as a child indicator using this system's Period and builds
 * the zero line. The child is calculated before OnCalculate at each index, so AroonOsc already
 * holds the current bar's value when it is read here.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Aroon Oscillator Cross System", "{0F0A0205-9A4A-410A-861C-9647C28E25D2}",
        Format = "Aroon Oscillator Cross System\nAroon Oscillator (%Period%) = %AroonOsc%", IsOverlay = false,
        Description = @"
Overview

This trading system uses the Aroon Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Aroon Oscillator crosses above zero

Long Exit = Aroon Oscillator crosses below zero

Short Entry = Aroon Oscillator crosses below zero

Short Exit = Aroon Oscillator crosses above zero

")]
    public class AroonOscillatorCrossSystem : ExtendedTradingSystem
    {
        private AroonOscillator _aroonOscillator;

        #region Parameters

        [Parameter("Aroon Oscillator Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)
        ]
        public int Period { get; set; }

        #endregion

        #region Outputs

        [Output("Aroon Oscillator", Color = OutputColor.DarkGreen, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries AroonOsc
        {
            get { return _aroonOscillator.AroonOsc; }
        }

        [Output("Aroon Osc. Zero Level", Color = OutputColor.Black, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries AroonZero { get; private set; }
        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Period is copied inside the setup callback, which runs before the child's
            // Initialize. The AroonOsc output reads the child's series, so that output is valid
            // only after this assignment.
            _aroonOscillator = CreateIndicator<AroonOscillator>(i =>
            {
                i.Period = Period;
            });

            AroonZero = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // The two Cross calls differ only in argument order, and that order selects the
            // crossing direction. At most one direction can be true on the same bar.
            LongSignal[index] = AnalysisTools.Cross(AroonOsc, AroonZero, index);
            ShortSignal[index] = AnalysisTools.Cross(AroonZero, AroonOsc, index);

            SetBuySellTriggers(index);
        }
    }
}
