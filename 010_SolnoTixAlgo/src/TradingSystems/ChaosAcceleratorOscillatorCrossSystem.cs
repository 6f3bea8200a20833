/*
 * Trades zero-line crossings of the Chaos Accelerator Oscillator and colours its histogram by
 * direction. OnInitialize creates the oscillator from the four parameters, plus a constant series
 * of zero so the zero level can be passed to All.Cross like any other series. Each OnCalculate
 * call compares AC with its value at index + 1 to split it into green and red copies. It then
 * derives long and short signals from crosses through zero, sets trend triggers from the sign of
 * AC, and finishes with SetBuySellTriggers.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems {
    [
        TradingSystem(
            "Chaos Accelerator Oscillator Cross System",
            "{1806CBBF-807C-4256-95CA-1B83B0AF66C0}",
            Format = "Chaos Accelerator Oscillator Cross System\r\nChaos AC Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%,%SignalMaPer%) = %AC%",
            IsOverlay = false,
            Description = @"
Overview

This trading system uses the Chaos Accelerator Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chaos Accelerator Oscillator crosses above zero

Long Exit = Chaos Accelerator Oscillator crosses below zero

Short Entry = Chaos Accelerator Oscillator crosses below zero

Short Exit = Chaos Accelerator Oscillator crosses above zero
		
")]
    [LevelLine(
        0,
        Style = LineStyle.Dash,
        Color = OutputColor.Black)]
    public class ChaosAcceleratorOscillatorCrossSystem : ExtendedTradingSystem {        
        private ChaosAcceleratorOscillatorIndicator 		_indicator;
        /// <summary>
        /// A constant series of zero; All.Cross takes two series, so the zero level is supplied in
        /// that form.
        /// </summary>
        private IDataSeries                    				ACZero;

        #region StaticParameters
        [Parameter(
            "Price Type",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType	PriceType { get; set; }

        /// <summary>
        /// The three MA period parameters are IsReadOnly with a minimum of 1; their defaults of 5,
        /// 34 and 5 are passed unchanged to the indicator.
        /// </summary>
        [Parameter(
            "Chaos AC Osc. Fast MA Periods",
            ParameterType.Integer,
            DefaultValue = 5,
            IsReadOnly = true,
            MinValue = 1)]
        public int ShortMAPer { get; set; }

        [Parameter(
            "Chaos AC Osc. Slow MA Periods",
            ParameterType.Integer,
            DefaultValue = 34,
            IsReadOnly = true,
            MinValue = 1)]
        public int LongMAPer { get; set; }

        [Parameter(
            "Signal MA Periods",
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

        /// <summary>
        /// Filled bar by bar in OnCalculate; it holds AC wherever AC is not below its value at
        /// index + 1, and NaN elsewhere.
        /// </summary>
        [Output(
            "AC-Green",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Green)]
        public IIndicatorDataSeries ACGreen { get; set; }

        [Output(
            "AC-Red",
            Style = LineStyle.Histogram,
            Thickness = 1,
            Color = OutputColor.Red)]
        public IIndicatorDataSeries ACRed { get; set; }
        #endregion

        #region Triggers
        [Trigger("Chaos AC Long Trend")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries AcLongTrend { get; set; }

        [Trigger("Chaos AC Short Trend")]
        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries AcShortTrend { get; set; }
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

            ACZero = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index) {
            // Generate Chaos AC y values
            ACGreen[index] = If(AC[index].GreaterOrEqual(AC[index + 1]), AC[index], double.NaN);
            // For ordinary numbers the two tests are complementary, so each bar's value lands in
            // exactly one colour series. For example, AC of 0.4 against 0.3 goes green, 0.2
            // against 0.3 goes red, and a tie goes green.
            ACRed[index] = If(AC[index].Less(AC[index + 1]), AC[index], double.NaN);   
            
            // Generate entry signals.
            LongSignal[index]   = All.Cross(AC, ACZero, index);
            // Swapping the arguments reverses the direction: with AC first, the long signal fires
            // on a rise through zero; with ACZero first, the short signal fires on a fall through
            // it.
            ShortSignal[index]  = All.Cross(ACZero, AC, index);

            // Generate trend triggers.
            AcLongTrend[index] = AC[index] > 0;
            // An AC of exactly 0 sets neither trend trigger.
            AcShortTrend[index] = AC[index] < 0;

            // Runs after both signals for this index have been written.
            SetBuySellTriggers(index);
        } 
        #endregion
    }
}
