/*
 * Crosses the Ultimate Oscillator with a moving average of itself. OnInitialize adds fixed
 * 70/30/50 reference lines. On each bar index, OnCalculate first averages the oscillator into
 * UOSignalLine using the chosen periods and type. It then marks upward and downward crossings as
 * LongSignal and ShortSignal, records which side of the line the oscillator is on, and passes the
 * signals to SetBuySellTriggers. No always-in-the-market filter is applied here, so every crossing
 * becomes a signal.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    [TradingSystem("Ultimate Oscillator / Signal Line Cross System", "{D4F28E80-D8FF-41E2-9752-CDA2319BA9D6}",
        Description = @"
Overview

This trading system uses the Ultimate Oscillator indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Ultimate Osc. crosses above Ultimate Osc. Signal Line

Long Exit = Ultimate Osc. crosses below Ultimate Osc. Signal Line

Short Entry = Ultimate Osc. crosses below Ultimate Osc. Signal Line

Short Exit = Ultimate Osc. crosses above Ultimate Osc. Signal Line
",
        IsOverlay = false,
        Format = "Ultimate Oscillator / Signal Line Cross System\n" +
        "Ultimate Osc. (%STPeriods%) = %UltimateOscillator%\n" +
        "Ultimate Osc. Signal Line (%SigPeriods%,%SigType%) = %UOSignalLine%")]
    public class UltimateOscillatorSignalLineCrossSystem : UltimateOscillatorCrossSystemBase
    {
        [Parameter("Ultimate Osc. Signal MA Periods", ParameterType.Integer, MinValue = 1, MaxValue = 9999, DefaultValue = 20)]
        public int SigPeriods { get; set; }

        [Parameter("Ultimate Osc. Signal MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SigType { get; set; }

        [Output("Ultimate Osc. Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries UOSignalLine { get; set; }

        /// <summary>
        /// This is set when the oscillator is strictly above the signal line, and its partner when
        /// strictly below, so both are false on bars where the two values are equal.
        /// </summary>
        [Trigger("Ultimate Osc. Long Trend")]
        public ITriggerDataSeries UOSigLongTrend { get; set; }

        [Trigger("Ultimate Osc. Short Trend")]
        public ITriggerDataSeries UOSigShortTrend { get; set; }

        protected override void OnInitialize()
        {
            // This must run first because the base creates the oscillator that every later read
            // depends on.
            base.OnInitialize();

            // define draw elements.
            this.UOOBLevel = this.CreateConstantSeries(70.0);
            this.UOOSLevel = this.CreateConstantSeries(30.0);
            this.UOMidLevel = this.CreateConstantSeries(50.0);
        }

        /// <summary>
        /// The signal-line value at index has to be written before the crossing tests, because they
        /// read it at the same index.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // calculate 2nd indicator signal line
            this.UOSignalLine[index] = this.All.Mov(index, this.UltimateOscillator, this.SigPeriods, this.SigType);

            // calculate signals
            //Long Entry: Cross USOcillator to Signal Line
            this.LongSignal[index] = this.All.Cross(this.UltimateOscillator, this.UOSignalLine, index);
            //Short Entry: Cross Signal Line to USOcillator
            this.ShortSignal[index] = this.All.Cross(this.UOSignalLine, this.UltimateOscillator, index);

            //Uptrend = UltimateOscillator of the current bar > UOSignalLine of the current Bar
            this.UOSigLongTrend[index] = this.UltimateOscillator[index] > this.UOSignalLine[index];
            //Downtrend = UltimateOscillator of the current bar < UOSignalLine of the current Bar
            this.UOSigShortTrend[index] = this.UltimateOscillator[index] < this.UOSignalLine[index];

            // This is called once both signal series hold this bar's values.
            this.SetBuySellTriggers(index);
        }
    }
}
