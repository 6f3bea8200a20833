/*
 * Signals RSI reversals off the RSI-based Bollinger Bands: a long setup when RSI crosses back
 * above LB and a short setup when it crosses back below UB. SDS picks whether every setup becomes
 * a signal or whether All.SignalRemove filters each side against the other side's setups. The
 * resulting signals drive both opening and closing, so an opposite signal closes the current side
 * and can open the other on the same bar.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
#pragma warning disable 1591
    [TradingSystemAttribute("RSI Bollinger Bands Reversal System", "{EEA0B2D9-A9D2-444F-AF72-B966E8C313F6}", Format = @"RSI Bollinger Bands Reversal System
Relative Strength Index (%rsipr%,%rsiper%) = %RSIndex%
UB / MB / LB (RSI,%tPr%,%ma%,%D%) = %UB% / %MB% / %LB%", IsOverlay = false, Description = @"
Overview

This trading system uses the Relative Strength Index (RSI) and Bollinger Bands based on the RSI to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = RSI reverses from the Lower Bollinger Band (i.e. RSI crosses above the Lower Bollinger Band).

Short Signal = RSI reverses from the Upper Bollinger (i.e. RSI crosses below the Upper Bollinger Band).

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class RSIBollingerBandsReversalSystem : RSIBollingerBandsBase
    {
        #region Parameters

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, Order = 10, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        #endregion

        #region Outputs

        [Trigger("Long Signal")]
        [Alert("Long signal detected! RSI is potentially reversing from Lower Bollinger Band.", "others")]
        public ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected! RSI is potentially reversing from the Upper Bollinger Band.", "others")]
        public ITriggerDataSeries ShortSignal { get; set; }

        #endregion

        #region Work Data Series
        /// <summary>
        /// Setups are stored as series because All.SignalRemove reads them by series and index
        /// rather than as single values.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        #region On Calculate
        protected override void OnCalculate(int index)
        {
            base.OnCalculate(index);

            LongSetup[index] = All.Cross(RSIndex, LB, index);
            // UB crossing above RSI is RSI dropping below the upper band, matching the short alert
            // text.
            ShortSetup[index] = All.Cross(UB, RSIndex, index);

            // With AlertForAll, every setup becomes a signal. Otherwise All.SignalRemove filters
            // each side against the opposite setups.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            // A short signal both closes any buy position here and may open a sell below,
            // reversing from long to short in one bar when no sell is open.
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && ShortSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            // The mirror case: a long signal closes sells and can open a buy on the same bar.
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && LongSignal[index];
        }
        #endregion
    }
#pragma warning restore 1591
}
