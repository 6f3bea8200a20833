/*
 * Generates %R entry-level crossing signals and is built directly on ExtendedTradingSystem rather
 * than the oscillator base. OnInitialize creates the %R indicator from Period, then fixed
 * reference lines at -20, -80 and -50, and entry lines from RLL and RSL. On each bar index,
 * OnCalculate writes the raw setups, filters them into LongSignal and ShortSignal according to
 * SDS, and finishes with SetBuySellTriggers. Because %R runs from -100 to 0, every level here is
 * zero or below.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo.Interfaces;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// Trading System that implements the Williams Percent Range Indicator with Signal Line Crossover
    /// </summary>
    [TradingSystem("Williams Percent Range (%R) Cross System", "{C1922256-0F01-48F0-860C-C42592F99A71}",
        Description = @"
Overview

This trading system uses the Williams Percent Range (%R) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = %R crosses above its Long Entry Level

Short Signal = %R crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

",
        IsOverlay = false,
        Format = "Williams Percent Range (R) Cross System\n" +
        "R (%Period%) = %R%, R LL = %RLL%, R SL = %RSL%")]
    public class WilliamsPercentRangeCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Only a lower bound of 1 is set; unlike the Ultimate Oscillator periods, there is no
        /// upper bound.
        /// </summary>
        [Parameter("Williams %R Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 14)]
        public int Period { get; set; }

        /// <summary>
        /// RLL is held to -50..0 and RSL to -100..-50, so the long line stays at or above the short
        /// line; both default to -50, where the two lines coincide.
        /// </summary>
        [Parameter("Williams %R Long Entry Level", ParameterType.Integer, MinValue = -50, MaxValue = 0, DefaultValue = -50)]
        public int RLL { get; set; }
        
        [Parameter("Williams %R Short Entry Level", ParameterType.Integer, MinValue = -100, MaxValue = -50, DefaultValue = -50)]
        public int RSL { get; set; }

        /// <summary>
        /// AlwaysInTheMarket routes the signals through SignalRemove; any other value passes each
        /// setup through unchanged.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        /// <summary>
        /// This is null until OnInitialize runs, and the R property reads through it without a
        /// check.
        /// </summary>
        private WilliamsPercentRangeIndicator _indicator;
        [Output("Williams %R", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries R { get { return this._indicator.R; } }

        [Output("Williams %R Long Entry Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries RLLevel { get; private set; }

        [Output("Williams %R Short Entry Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries RSLevel { get; private set; }

        [Output("Williams %R OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries ROBLevel { get; private set; }

        [Output("Williams %R Mid Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Gray)]
        public IDataSeries RMidLevel { get; private set; }

        [Output("Williams %R OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries ROSLevel { get; private set; }

        /// <summary>
        /// These hold the raw crossings per bar and are kept as series because SignalRemove reads
        /// both of them back.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            // Base initialization runs before the indicator and the level series are created.
            base.OnInitialize();

            // Period is copied into the indicator's Periods when the indicator is created.
            this._indicator = this.CreateIndicator<WilliamsPercentRangeIndicator>(i => { i.Periods = this.Period; });

            // These reference lines are fixed and do not follow RLL or RSL.
            this.ROBLevel = this.CreateConstantSeries(-20.0);
            this.ROSLevel = this.CreateConstantSeries(-80.0);
            this.RMidLevel = this.CreateConstantSeries(-50.0);

            // For example, with RLL at -30, a %R move from -35 to -25 is the upward crossing of
            // this line that the Description treats as a long setup.
            this.RLLevel = this.CreateConstantSeries(this.RLL);
            this.RSLevel = this.CreateConstantSeries(this.RSL);
        }

        /// <summary>
        /// The setups for index are written before the signals, because SignalRemove reads both
        /// setup series at that index.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // Long Entry Setup: % Williams Crossing the above the Long Entry Level
            this.LongSetup[index] = this.All.Cross(this.R, this.RLLevel, index);
            // Short Entry Setup: % Williams Crossing the below the Short Entry Level
            this.ShortSetup[index] = this.All.Cross(this.RSLevel, this.R, index);

            // Signals: If input ""Method for Generating Signals"" is not set to ""AlwaysIn The Market"": 
            //            LongSignal = Long Setup and ShortSignal = Short Setup; 
            //            If set to ""AlwaysIn The Market"":
            //            LongSignal = Long Setup AND the last Signal displayed was a Short Signal => display the signal
            //            ShortSignal = Short Setup AND the last Signal displayed was a Long Signal => display the signal.
            this.LongSignal[index] = this.If(this.SDS == SignalMethod.AlwaysInTheMarket, this.All.SignalRemove(this.LongSetup, this.ShortSetup, index),
                                             this.LongSetup[index]);
            // As on the long side, both If arguments are evaluated on each bar, so SignalRemove
            // runs whatever value SDS holds.
            this.ShortSignal[index] = this.If(this.SDS == SignalMethod.AlwaysInTheMarket, this.All.SignalRemove(this.ShortSetup, this.LongSetup,index),
                                              this.ShortSetup[index]);

            // This runs last so it reads this bar's final signals.
            this.SetBuySellTriggers(index);
        }
    }
}
