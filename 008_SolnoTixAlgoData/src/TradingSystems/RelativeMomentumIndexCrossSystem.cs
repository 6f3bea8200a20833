/*
 * Compares the RMI indicator with two user-set entry levels to produce long and short setups, then
 * turns those setups into signals either directly or through a filtering call. OnInitialize builds
 * the indicator and five constant series: reference lines at 70, 50 and 30 and two lines from the
 * entry-level parameters. OnCalculate writes the setups first, derives the signals from them and
 * then calls SetBuySellTriggers.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;
    using IxneDor.Algo;
    using IxneDor.Algo.Interfaces;

    [TradingSystem("Relative Momentum Index Cross System", "{4C5254C4-D67A-4E08-88D3-4EBBBBD331E3}",
                   Format = "Relative Momentum Index Cross System\nRMI (%Price%,%rmiper%,%momper%) = %RMI%, RMI LL = %RMILL%, RMI SL = %RMISL%",
                   IsOverlay = false,
                   Description = @"
Overview

This trading system uses the Relative Momentum Index indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = RMI crosses above its Long Entry Level

Short Signal = RMI crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class RelativeMomentumIndexCrossSystem : ExtendedTradingSystem
    {
        private RelativeMomentumIndexIndicator _indicator;

        #region indicator properties

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("RMI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int RmiPer { get; set; }

        [Parameter("Momentum Periods", ParameterType.Integer, DefaultValue = 5)]
        public int MomPer { get; set; }

        /// <summary>
        /// MinValue and MaxValue keep the long level within 50 to 100 and the short level within 0
        /// to 50, so the two levels can coincide only at 50, the shared default.
        /// </summary>
        [Parameter("RMI Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
        public int RMILL { get; set; }

        [Parameter("RMI Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
        public int RMISL { get; set; }

        /// <summary>
        /// AlertForAll passes every setup straight through as a signal; any other value sends the
        /// setups through All.SignalRemove.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("RMI", Style = LineStyle.Solid, Color = OutputColor.Teal, Thickness = 2)]
        public IIndicatorDataSeries Rmi => _indicator.Rmi;

        /// <summary>
        /// Built once from RMILL and RMISL in OnInitialize; the crossings in OnCalculate test
        /// against these series, not against the integer properties.
        /// </summary>
        [Output("RMI Long Entry Level", Style = LineStyle.Points, Color = OutputColor.Blue, Thickness = 1)]
        public IDataSeries RMILLevel { get; private set; }

        [Output("RMI Short Entry Level", Style = LineStyle.Points, Color = OutputColor.Blue, Thickness = 1)]
        public IDataSeries RMISLevel { get; private set; }

        [Output("RMI OB Level", Style = LineStyle.Points, Color = OutputColor.Red, Thickness = 1)]
        public IDataSeries RMIOBLevel { get; private set; }

        [Output("RMI Mid Level", Style = LineStyle.Points, Color = OutputColor.Gray, Thickness = 1)]
        public IDataSeries RMIMidLevel { get; private set; }

        [Output("RMI OS Level", Style = LineStyle.Points, Color = OutputColor.Red, Thickness = 1)]
        public IDataSeries RMIOSLevel { get; private set; }

        #endregion indicator properties

        #region triggers

        /// <summary>
        /// Raw crossings of the entry levels are kept as series because All.SignalRemove receives
        /// whole series plus an index, not single values.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion triggers

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Only price and the two period counts reach the indicator; the entry levels are used
            // only in this class.
            _indicator = this.CreateIndicator<RelativeMomentumIndexIndicator>(i =>
            {
                i.Price = Price;
                i.RmiPer = RmiPer;
                i.MomPer = MomPer;
            });

            // Plot reference lines only; OnCalculate reads just the two entry-level series.
            RMIOBLevel = this.CreateConstantSeries(70);
            RMIOSLevel = this.CreateConstantSeries(30);
            RMIMidLevel = this.CreateConstantSeries(50);

            RMILLevel = this.CreateConstantSeries(RMILL);
            RMISLevel = this.CreateConstantSeries(RMISL);
        }

        protected override void OnCalculate(int index)
        {
            // The long setup tests RMI against its long level, and the short setup swaps the
            // argument order to test the opposite direction against the short level. Example: with
            // RMILL at 60, RMI moving from 58 to 61 is the crossing the long setup looks for.
            LongSetup[index] = All.Cross(Rmi, RMILLevel, index);
            ShortSetup[index] = All.Cross(RMISLevel, Rmi, index);

            // Both signals use the same two setup series at this index, each passing the opposite
            // setup as the second argument, so long and short are filtered symmetrically.
            LongSignal[index] = SDS == SignalMethod.AlertForAll ? LongSetup[index] : All.SignalRemove(LongSetup, ShortSetup, index);
            ShortSignal[index] = SDS == SignalMethod.AlertForAll ? ShortSetup[index] : All.SignalRemove(ShortSetup, LongSetup, index);

            // Called after both signals for this index are written.
            SetBuySellTriggers(index);
        }
    }
}
