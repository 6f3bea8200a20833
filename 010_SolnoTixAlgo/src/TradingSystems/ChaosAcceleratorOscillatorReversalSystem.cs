/*
 * Trades turns in the Chaos Accelerator Oscillator rather than zero crossings. OnCalculate copies
 * the AC value at index + 1 into the PrevAC series, so All.Cross can compare the oscillator
 * against a copy of itself shifted by one index. AC rising through that copy gives a long signal,
 * and falling through it gives a short signal. The same comparison splits the histogram into
 * ACGreen and ACRed before SetBuySellTriggers runs.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems {
    [
        TradingSystem(
            "Chaos Accelerator Oscillator Reversal System",
            "{06A9C35C-7B28-4F60-9794-87B8309D4A05}",
            Format = "Chaos Accelerator Oscillator Reversal System\r\nChaos AC Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%,%SignalMaPer%) = %AC%",
            IsOverlay = false,
            Description = @"
Overview

This trading system uses the Chaos Accelerator Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chaos Accelerator Oscillator turns upwards (i.e. the current Chaos AC value is greater than the previous Chaos AC value)

Long Exit = Chaos Accelerator Oscillator turns downwards (i.e. the current Chaos AC value is less than the previous Chaos AC value)

Short Entry = Chaos Accelerator Oscillator turns downwards (i.e. the current Chaos AC value is less than the previous Chaos AC value)

Short Exit = Chaos Accelerator Oscillator turns upwards (i.e. the current Chaos AC value is greater than the previous Chaos AC value)
		
")]
    [LevelLine(
        0,
        Style = LineStyle.Dash,
        Color = OutputColor.Black)]
    public class ChaosAcceleratorOscillatorReversalSystem : ExtendedTradingSystem {        
        /// <summary>
        /// Created in OnInitialize from the four parameters; AC and all the signal logic read
        /// through it, so nothing works before that call.
        /// </summary>
        private ChaosAcceleratorOscillatorIndicator _indicator;

        #region StaticParameters
        /// <summary>
        /// Defaults to the median price; the three period parameters after it are IsReadOnly with a
        /// minimum of 1.
        /// </summary>
        [Parameter(
            "Chaos AO Osc. Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType PriceType { get; set; }

        [Parameter(
            "Chaos AO Osc. Fast MA Periods",
            ParameterType.Integer,
            DefaultValue = 5,
            IsReadOnly = true,
            MinValue = 1)]
        public int ShortMAPer { get; set; }

        [Parameter(
            "Chaos AO Osc. Slow MA Periods",
            ParameterType.Integer,
            DefaultValue = 34,
            IsReadOnly = true,
            MinValue = 1)]
        public int LongMAPer { get; set; }

        [Parameter(
            "Chaos AO Osc. Signal MA Periods",
            ParameterType.Integer,
            DefaultValue = 5,
            IsReadOnly = true,
            MinValue = 1)]
        public int SignalMAPer { get; set; }
        #endregion

        #region Outputs
        [Output(
            "AC",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Black)]
        public IIndicatorDataSeries AC { get { return _indicator.AC; } }

        [Output(
            "AC-Green",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Aqua)]
        public IIndicatorDataSeries ACGreen { get; set; }

        [Output(
            "AC-Red",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Red)]
        public IIndicatorDataSeries ACRed { get; set; }

        /// <summary>
        /// Has no Output attribute; it exists so the shifted AC value is itself a series that
        /// All.Cross can compare against.
        /// </summary>
        public IIndicatorDataSeries PrevAC { get; set; }
        #endregion
        #region Overrides Functions
        protected override void OnInitialize() {
            base.OnInitialize();

            // Create indicator instances.
            _indicator = CreateIndicator<ChaosAcceleratorOscillatorIndicator>(
                e => {
                    e.PriceType     = PriceType;
                    e.ShortMAPer    = ShortMAPer;
                    e.LongMAPer     = LongMAPer;
                    e.SignalMAPer   = SignalMAPer;
                });            
        }

        protected override void OnCalculate(int index) {
            // Read once and reused, so the colour split and PrevAC use the same neighbouring
            // value.
            var prevAC = AC[index + 1];
            // Must be written before the Cross calls below, which read PrevAC at this index.
            PrevAC[index] = prevAC;

            // Generate Chaos AC y values
            ACGreen[index]  = If(AC[index].GreaterOrEqual(prevAC), AC[index], double.NaN);
            // Ties go to green, and for ordinary numbers exactly one of the two series carries the
            // value.
            ACRed[index]    = If(AC[index].Less(prevAC), AC[index], double.NaN);   
            
            // Generate entry signals.
            LongSignal[index]   = All.Cross(AC, PrevAC, index);
            // Example: AC falls from 0.10 to 0.05 and sits below PrevAC (0.10), then rises to 0.08
            // while PrevAC is 0.05. AC has moved from below its shifted copy to above it, which is
            // the crossing LongSignal checks; ShortSignal checks the mirror case.
            ShortSignal[index]  = All.Cross(PrevAC, AC, index);

            SetBuySellTriggers(index);
        } 
        #endregion
    }
}
