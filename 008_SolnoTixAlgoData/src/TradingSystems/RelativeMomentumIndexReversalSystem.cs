/*
 * Generates reversal signals from a Relative Momentum Index indicator. A rise out of the oversold
 * zone opens a long alert and a fall out of the overbought zone opens a short alert. A cross of
 * any of the three constant levels against the trade's direction ends the alert. OnInitialize
 * builds the indicator and the level series. Each OnCalculate call marks the zones, finds the
 * crosses, and gates the signals with two alert flags kept from the previous call. It then updates
 * the flags and turns the signals into open and close triggers, using the current position counts
 * from Trading.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.Data.TradingSystems
{

    /// <summary>
    /// Exits are separate from entries, so a long exit does not by itself raise a short entry, and
    /// there can be bars with no alert active.
    /// </summary>
    [TradingSystem("Relative Momentum Index Reversal System",
                            "{531D08EE-2B26-419C-BA37-9AF528AF7B18}", Format = "Relative Momentum Index Reversal System\nRMI (%Price%,%rmiper%,%momper%) = %RMI%, RMI OB/OS Levels = %RMIOBL% / %RMIOSL%",
                            IsOverlay = false,
                            Description = @"
Overview

This trading system uses the Relative Momentum Index indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = RMI crosses above its OverSold Level

Long Exit = RMI crosses below its OverBought Level, its Mid Level, or its OverSold Level

Short Entry = RMI crosses below its OverBought Level

Short Exit = RMI crosses above its OverSold Level, its Mid Level, or its OverBought Level

")]
    public class RelativeMomentumIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        #region Parameters

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("RMI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int RmiPer { get; set; }

        [Parameter("Momentum Periods", ParameterType.Integer, DefaultValue = 5)]
        public int MomPer { get; set; }

        // min value is 50
        [Parameter("RMI OverBought Level", ParameterType.Integer, DefaultValue = 70, MinValue = 50, MaxValue = 100)]
        public int RMIOBL { get; set; }

        // max value is 50
        [Parameter("RMI OverSold Level", ParameterType.Integer, DefaultValue = 30, MinValue = 0, MaxValue = 50)]
        public int RMIOSL { get; set; }



        #endregion

        #region Indicators

        /// <summary>
        /// Assigned in OnInitialize; Rmi reads through this field, so reading Rmi before
        /// initialization throws a NullReferenceException.
        /// </summary>
        RelativeMomentumIndexIndicator _indicator;


        [Output("RMI", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.RoyalBlue)]
        public IIndicatorDataSeries Rmi { get { return _indicator.Rmi; } }

        [Output("RMI OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RMIOBLevel { get; private set; }

        [Output("RMI Mid Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Silver)]
        public IDataSeries RMIMidLevel { get; private set; }

        [Output("RMI OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RMIOSLevel { get; private set; }

        #endregion

        #region Visuals
        [Trend(Symbol.Stop, OutputColor.Red)]
        [Trigger("RMI OB Zone")]
        public ITriggerDataSeries RMIOBZone { get; set; }

        [Trend(Symbol.Stop, OutputColor.Blue)]
        [Trigger("RMI OS Zone")]
        public ITriggerDataSeries RMIOSZone { get; set; }

        #endregion

        #region Sounds & Alerts


        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", AlertTone.Others)]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", AlertTone.Others)]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion

        #region Triggers

        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Create the system's high-level components
            _indicator = CreateIndicator<RelativeMomentumIndexIndicator>(i =>
            {
                i.Price = Price;
                i.RmiPer = RmiPer;
                i.MomPer = MomPer;


            });

            // Create the system's Outputs
            RMIOBLevel = CreateConstantSeries(RMIOBL);
            RMIOSLevel = CreateConstantSeries(RMIOSL);
            // The mid level is fixed at 50, between the OS range 0..50 and the OB range 50..100.
            // With defaults 70/50/30, a fall from 75 to 45 in one bar crosses both the OB and mid
            // lines, and either cross alone is enough for a long exit.
            RMIMidLevel = CreateConstantSeries(50);



        }

        /// <summary>
        /// Alert state from the previous OnCalculate call. It is read while this bar's signals are
        /// built and is overwritten only afterwards, so these fields must persist between calls.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        protected override void OnCalculate(int index)
        {


            // Both zones include their level: with OB at 70, an RMI of exactly 70 counts as
            // overbought.
            RMIOBZone[index] = Rmi[index] >= RMIOBLevel[index];
            RMIOSZone[index] = Rmi[index] <= RMIOSLevel[index];


            // Generate Signals

            var LongEntry = All.Cross(Rmi, RMIOSLevel, index);
            // Argument order sets the direction, matching the description. With the level first,
            // the RMI is moving down through it; with the RMI first, it is moving up.
            var LongExit = All.Cross(RMIOSLevel, Rmi, index)
                        || All.Cross(RMIOBLevel, Rmi, index)
                        || All.Cross(RMIMidLevel, Rmi, index);

            var ShortEntry = All.Cross(RMIOBLevel, Rmi, index);

            var ShortExit = All.Cross(Rmi, RMIOBLevel, index)
                        || All.Cross(Rmi, RMIOSLevel, index)
                        || All.Cross(Rmi, RMIMidLevel, index);




            /// Determine output of all


            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && LongEntry) || (!LongTradeAlert && ShortExit && LongEntry);
            // A long exit fires only while a long alert from an earlier bar is active, so a drop
            // through 50 with no open alert produces nothing.
            LongExitSignal[index] = LongTradeAlert && LongExit;


            // The short-entry cross of the OB line is also one of the long-exit crosses. So an
            // active long alert does not block a short entry: on that bar the long exit and the
            // short entry both fire.
            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && ShortEntry) || (!ShortTradeAlert && LongExit && ShortEntry);
            ShortExitSignal[index] = ShortTradeAlert && ShortExit;


            // Maintain a flag indicating whether a long or short trade alert is still in effect
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            // Updated only after all four signals are written, so the flags read above always
            // describe the state before this bar.
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Set Buy and Sell Triggers

            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            // An open trigger is suppressed while a position on that side already exists, even
            // when the signal says to enter. A close trigger needs at least one open position on
            // its side.
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];




        }
    }



}
