/*
 * Turns crossings of the Ultimate Oscillator over two user-set entry levels into long and short
 * signals. OnInitialize lets the base create the oscillator, then builds fixed 70/30/50 reference
 * lines and the two entry-level lines from UOLL and UOSL. OnCalculate then works on each bar
 * index: it writes the two setup series, filters them into LongSignal and ShortSignal according to
 * SDS, and hands the result to SetBuySellTriggers.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Interfaces;

    [TradingSystem("Ultimate Oscillator Cross System", "{4F9449A8-AD11-41D5-8711-C393CB6D5551}",
        Description = @"
Overview

This trading system uses the Ultimate Oscillator indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Ultimate Oscillator crosses above its Long Entry Level

Short Signal = Ultimate Oscillator crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
",
        IsOverlay = false,
        Format = "Ultimate Oscillator Cross System\n" +
        "Ultimate Osc. (%STPeriods%) = %UltimateOscillator%, UO LL = %UOLL%, UO SL = %UOSL%")]
    public class UltimateOscillatorCrossSystem : UltimateOscillatorCrossSystemBase
    {
        /// <summary>
        /// UOLL is bounded to 50–100 and UOSL to 0–50, so the long line never sits below the short
        /// line; with both defaults at 50 the two lines coincide.
        /// </summary>
        [Parameter("Ultimate Osc. Long Entry Level", ParameterType.Integer, MinValue = 50, MaxValue = 100, DefaultValue = 50)]
        public int UOLL { get; set; }

        [Parameter("Ultimate Osc. Short Entry Level", ParameterType.Integer, MinValue = 0, MaxValue = 50, DefaultValue = 50)]
        public int UOSL { get; set; }

        /// <summary>
        /// AlwaysInTheMarket keeps only setups that alternate with the opposite side; any other
        /// value passes every setup through.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        [Output("Ultimate Osc. Long Entry Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries UOLLevel { get; private set; }

        [Output("Ultimate Osc. Short Entry Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries UOSLevel { get; private set; }

        /// <summary>
        /// Both setup series hold the raw crossings for every bar, and the signal step reads them
        /// back, so they must be filled first in OnCalculate.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            // This runs first because the base creates the oscillator that the UltimateOscillator
            // property reads through.
            base.OnInitialize();

            this.UOOBLevel = this.CreateConstantSeries(70.0);
            this.UOOSLevel = this.CreateConstantSeries(30.0);
            this.UOMidLevel = this.CreateConstantSeries(50.0);

            // The entry lines hold UOLL and UOSL as they are read at initialization.
            this.UOLLevel = this.CreateConstantSeries(this.UOLL);
            this.UOSLevel = this.CreateConstantSeries(this.UOSL);
        }

        protected override void OnCalculate(int index)
        {
            // Oscillator first and level second is the upward form; the next line swaps the order
            // to catch the downward crossing of the UOSL line.
            this.LongSetup[index] = this.All.Cross(this.UltimateOscillator, this.UOLLevel, index);
            this.ShortSetup[index] = this.All.Cross(this.UOSLevel, this.UltimateOscillator, index);

            // Both branches are method arguments, so both are evaluated on every bar and
            // SignalRemove runs even when SDS selects raw setups; If only picks which value is
            // stored.
            this.LongSignal[index] = this.If(this.SDS == SignalMethod.AlwaysInTheMarket, this.All.SignalRemove(this.LongSetup, this.ShortSetup, index), this.LongSetup[index]);
            this.ShortSignal[index] = this.If(this.SDS == SignalMethod.AlwaysInTheMarket, this.All.SignalRemove(this.ShortSetup, this.LongSetup, index), this.ShortSetup[index]);

            // This runs after both signals for index are written, so it sees this bar's final
            // values.
            this.SetBuySellTriggers(index);
        }
    }
}
