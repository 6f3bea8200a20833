/*
 * Turns crosses between the RSI and its upper and lower bands into long and short signals, and
 * then into automatic open and close orders. On each bar the base class computes first. The raw
 * setups are then recorded, and each is either passed through unchanged or filtered against the
 * opposite setup with All.SignalRemove, depending on SDS. The final signals set the order flags,
 * gated on whether a buy or sell position is already open.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("RSI Bollinger Bands Reversal System", "{EEA0B2D9-A9D2-444F-AF72-B966E8C313F6}", Format = "RSI Bollinger Bands Reversal System\r\nRelative Strength Index (%rsipr%,%rsiper%) = %RSIndex%\r\nUB / MB / LB (RSI,%tPr%,%ma%,%D%) = %UB% / %MB% / %LB%", IsOverlay = false,
        Description = @"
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
        #region Inputs

        /// <summary>
        /// Chooses between turning every setup into a signal (AlertForAll, the default) and the
        /// filtered path through All.SignalRemove in OnCalculate.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, Order = 10, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        #endregion
        #region Outputs

        [Graphics(Symbol.ArrowUp, OutputColor.Blue, SymbolLocation.Below)]
        [Trigger("Long Signal")]
        [Alert("Long signal detected! RSI is potentially reversing from Lower Bollinger Band.", "others")]
        public ITriggerDataSeries LongSignal { get; set; }

        [Graphics(Symbol.ArrowDown, OutputColor.Red, SymbolLocation.Above)]
        [Trigger("Short Signal")]
        [Alert("Short signal detected! RSI is potentially reversing from the Upper Bollinger Band.", "others")]
        public ITriggerDataSeries ShortSignal { get; set; }

        /// <summary>
        /// Raw cross results are held as series with no trigger attributes, so whole series, not
        /// just this bar's value, can be handed to All.SignalRemove.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }
        #endregion

        protected override void OnCalculate(int index)
        {
            // Runs first so that whatever the base class fills for this index is in place before
            // it is compared.
            base.OnCalculate(index);

            LongSetup[index] = All.Cross(RSIndex, LB, index);

            // UB comes first here, the reverse of the long test, so Cross checks the opposite
            // direction.
            ShortSetup[index] = All.Cross(UB, RSIndex, index);

            // With AlertForAll every setup becomes a signal. Otherwise LongSetup is filtered
            // against ShortSetup, and the short side below swaps the two series.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));

            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // A short signal both closes an open buy and, when no sell is open, opens one on the
            // same bar, so the system reverses instead of only exiting. The long signal does the
            // same in the other direction.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && ShortSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && LongSignal[index];
        }
    }

}
