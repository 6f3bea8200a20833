/*
 * Builds a relative momentum index from price, RMI periods and momentum periods, plus constant
 * series for the user's long and short entry levels and fixed 70, 50 and 30 reference lines. On
 * each bar it records raw setups when RMI crosses above the long level or below the short level.
 * Depending on SDS, it either passes these setups straight through as signals or filters each one
 * against the opposite side through All.SignalRemove. It then calls SetBuySellTriggers.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Relative Momentum Index Cross System", "{4C5254C4-D67A-4E08-88D3-4EBBBBD331E3}", IsOverlay = false,
        Description = @"
Overview

This trading system uses the Relative Momentum Index indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = RMI crosses above its Long Entry Level

Short Signal = RMI crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

",
        Format = @"Relative Momentum Index Cross System
RMI (%Price%,%rmiper%,%momper%) = %RMI%, RMI LL = %RMILL%, RMI SL = %RMISL%")]
    public class RelativeMomentumIndexCrossSystem : ExtendedTradingSystem
    {
        #region Parameters

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("RMI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int RmiPer { get; set; }

        [Parameter("Momentum Periods", ParameterType.Integer, DefaultValue = 5)]
        public int MomPer { get; set; }

        /// <summary>
        /// The ranges keep the long level at or above 50 and the short level at or below 50. At the
        /// defaults both equal 50, so a single RMI cross through 50 is a long or short setup
        /// depending on its direction.
        /// </summary>
        [Parameter("RMI Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
        public int RMILL { get; set; }

        [Parameter("RMI Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
        public int RMISL { get; set; }

        /// <summary>
        /// AlertForAll passes every setup through. Any other SignalMethod value sends the setups
        /// through All.SignalRemove.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        #endregion

        #region Outputs

        [Output("RMI", Color = OutputColor.Aqua, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Rmi
        {
            get { return _indicator.Rmi; }
        }

        [Output("RMI Long Entry Level", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries RMILLevel { get; private set; }

        [Output("RMI Short Entry Level", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries RMISLevel { get; private set; }

        [Output("RMI OB Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries RMIOBLevel { get; private set; }

        [Output("RMI Mid Level", Color = OutputColor.Grey, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries RMIMidLevel { get; private set; }

        [Output("RMI OS Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries RMIOSLevel { get; private set; }

        #endregion

        #region RMI Alert Settings

        /// <summary>
        /// Raw cross setups kept as full series. All.SignalRemove is given both series together
        /// with the index, not single bar values.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        private RelativeMomentumIndexIndicator _indicator;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<RelativeMomentumIndexIndicator>(i =>
            {
                i.Price = Price;
                i.RmiPer = RmiPer;
                i.MomPer = MomPer;
            });

            // The 70, 30 and 50 lines are plotted references only. Signals use the two
            // parameter-driven levels below.
            RMIOBLevel = CreateConstantSeries(70);
            RMIOSLevel = CreateConstantSeries(30);
            RMIMidLevel = CreateConstantSeries(50);
            // The entry levels are turned into constant series once here, so Cross can compare RMI
            // against them like any other series.
            RMILLevel = CreateConstantSeries(RMILL);
            RMISLevel = CreateConstantSeries(RMISL);
        }

        protected override void OnCalculate(int index)
        {
            LongSetup[index] = All.Cross(Rmi, RMILLevel, index);
            // The argument order is swapped relative to the long setup, so this marks RMI crossing
            // below the short level.
            ShortSetup[index] = All.Cross(RMISLevel, Rmi, index);
            // If is an ordinary method call, so All.SignalRemove is evaluated on every bar, even
            // when AlertForAll selects the raw setup instead.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
            SetBuySellTriggers(index);
        }
    }
}
