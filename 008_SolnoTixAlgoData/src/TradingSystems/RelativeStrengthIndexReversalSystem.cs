/*
 * Applies the RMI reversal scheme to RSI. An upward cross out of the oversold line starts a long
 * alert and a downward cross out of the overbought line starts a short alert. A wrong-way cross of
 * any of the three lines ends the alert. OnInitialize builds the indicator and the OB, OS and
 * fixed mid lines. Each OnCalculate call marks the zones and computes the crosses. It then gates
 * four alerted trigger series with two flags kept from the previous call, updates the flags, and
 * sets the open and close triggers against the current position counts.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;
using static SolnoTix.Algo.Utilities.LogicalExtension;

namespace SolnoTix.Algo.Data.TradingSystems
{

    /// <summary>
    /// Derives from TradableTradingSystem and writes its entry signals to its own LongEntrySignal
    /// and ShortEntrySignal series rather than to LongSignal and ShortSignal.
    /// </summary>
    [TradingSystem("Relative Strength Index (RSI) Reversal System",
                            "{7AFE4FCF-14A7-4E23-80A3-9FE55D84B23B}",
                            IsOverlay = false,
                            Format = "Relative Strength Index (RSI) Reversal System\nRSI (%pr%,%tpr%) = %RSIndex%, RSI OB/OS Levels = %RSIOBL% / %RSIOSL%",
                            Description = @"Overview

This trading system uses the Relative Strength Index (RSI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = RSI crosses above its OverSold Level

Long Exit = RSI crosses below its OverBought Level, its Mid Level, or its OverSold Level

Short Entry = RSI crosses below its OverBought Level

Short Exit = RSI crosses above its OverSold Level, its Mid Level, or its OverBought Level	
")]
    public class RelativeStrengthIndexReversalSystem : TradableTradingSystem, INotAlwaysInTheMarket
    {
        #region Parameters

        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType pr { get; set; }

        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int tpr { get; set; }

        /// <summary>
        /// The 50..100 range keeps OB at or above the fixed mid line, and the 0..50 range keeps OS
        /// at or below it, so the lines never swap order. At exactly 50, either line coincides with
        /// the mid line.
        /// </summary>
        [Parameter("RSI OverBought Level", ParameterType.Integer, DefaultValue = 70, MinValue = 50, MaxValue = 100)]
        public int RSIOBL { get; set; }

        [Parameter("RSI OverSold Level", ParameterType.Integer, DefaultValue = 30, MinValue = 0, MaxValue = 50)]
        public int RSIOSL { get; set; }


        #endregion

        #region Indicators

        /// <summary>
        /// Assigned in OnInitialize; RSIndex reads through it, so reading RSIndex earlier throws a
        /// NullReferenceException.
        /// </summary>
        RelativeStrengthIndexIndicator _indicator;


        [Output("RSI", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.RoyalBlue)]
        public IIndicatorDataSeries RSIndex { get { return _indicator.RsIndex; } }

        [Output("RSI OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RSIOBLevel { get; private set; }

        [Output("RSI Mid Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Silver)]
        public IDataSeries RSIMidLevel { get; private set; }

        [Output("RSI OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RSIOSLevel { get; private set; }

        #endregion

        #region Visuals

        [Trigger("RSI OB Zone")]
        [Trend(Symbol.Stop, OutputColor.Red, SymbolColor = OutputColor.Red, Pattern = FillPattern.Solid)]
        public ITriggerDataSeries RSIOBZone { get; set; }

        [Trigger("RSI OS Zone")]
        [Trend(Symbol.Stop, OutputColor.Blue, SymbolColor = OutputColor.Blue, Pattern = FillPattern.Solid)]
        public ITriggerDataSeries RSIOSZone { get; set; }

        #endregion

        #region Sounds & Alerts

        /// <summary>
        /// Each of the four trigger series has its own alert text, so entries and exits on each
        /// side are alerted separately.
        /// </summary>
        [Alert("Long entry signal detected! The RSI crossed above its OverSold Level.", AlertTone.Others)]
        [Trigger("Long Entry Signal")]
        public ITriggerDataSeries LongEntrySignal { get; set; }


        [Alert("Long exit signal detected! The RSI crossed below its OverBought Level, Mid Level, or OverSold Level.", AlertTone.Others)]
        [Trigger("Long Exit Signal")]
        public ITriggerDataSeries LongExitSignal { get; set; }


        [Alert("Short entry signal detected! The RSI crossed below its OverBought Level.", AlertTone.Others)]
        [Trigger("Short Entry Signal")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }


        [Alert("Short exit signal detected! The RSI crossed above its OverSold Level, Mid Level, or OverBought Level.", AlertTone.Others)]
        [Trigger("Short Exit Signal")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion


        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Create the indicator that will be used to generate signals
            _indicator = CreateIndicator<RelativeStrengthIndexIndicator>(p =>
            {
                p.Price = this.pr;
                p.Tpr = this.tpr;

            });

            // Create the system's Outputs
            RSIOBLevel = CreateConstantSeries(RSIOBL);
            RSIOSLevel = CreateConstantSeries(RSIOSL);
            RSIMidLevel = CreateConstantSeries(50);

        }


        /// <summary>
        /// Alert state carried over from the previous OnCalculate call. Signals are built from
        /// these values before they are updated, so they must persist between calls.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        protected override void OnCalculate(int index)
        {


            #region Visual Output

            // The comparisons go through the LogicalExtension helpers and ToBool instead of plain
            // operators.
            RSIOBZone[index] = RSIndex[index].GreaterOrEqual(RSIOBLevel[index]).ToBool();
            RSIOSZone[index] = RSIndex[index].LessOrEqual(RSIOSLevel[index]).ToBool();


            #endregion

            #region Signals

            // Generate the crosses needed for the signals

            var LongEntry = All.Cross(RSIndex, RSIOSLevel, index);
            // With defaults 70/50/30, a fall from 55 to 45 crosses the mid line and a fall from 35
            // to 25 crosses OS. Either one ends an active long alert.
            var LongExit = All.Cross(RSIOSLevel, RSIndex, index) || All.Cross(RSIOBLevel, RSIndex, index) || All.Cross(RSIMidLevel, RSIndex, index);



            // The OB line is passed first, so this is the RSI falling through it. The same cross
            // is part of LongExit.
            var ShortEntry = All.Cross(RSIOBLevel, RSIndex, index);
            var ShortExit = All.Cross(RSIndex, RSIOBLevel, index) || All.Cross(RSIndex, RSIOSLevel, index) || All.Cross(RSIndex, RSIMidLevel, index);






            /// Determine output of all


            LongEntrySignal[index] = (!LongTradeAlert && !ShortTradeAlert && LongEntry) || (!LongTradeAlert && ShortExit && LongEntry);
            // Fires only while a long alert from an earlier bar is active; a qualifying cross with
            // no open alert is ignored.
            LongExitSignal[index] = LongTradeAlert && LongExit;


            // Because ShortEntry always implies LongExit, an active long alert never blocks a
            // short entry. On that bar, LongExitSignal and ShortEntrySignal both fire.
            ShortEntrySignal[index] = (!ShortTradeAlert && !LongTradeAlert && ShortEntry) || (!ShortTradeAlert && LongExit && ShortEntry);
            ShortExitSignal[index] = ShortTradeAlert && ShortExit;


            #endregion

            #region TradeMgr

            // Maintain a flag indicating whether a long or short trade alert is still in effect
            LongTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);
            // Updated after all four signals are written, so the flags read above always reflect
            // the state before this bar.
            ShortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // Set Buy and Sell Triggers

            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            // Positions are counted at calculation time, so an open trigger is dropped while a
            // position on that side exists, and a close trigger needs one.
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];

            #endregion




        }

    }



}
