/*
 * Trades reversals of the Trend Trigger Factor around two fixed levels, an overbought TTFOBL and
 * an oversold TTFOSL, each drawn as a constant series. Long entries come from TTF crossing the
 * oversold level and short entries from it crossing the overbought level, and each exit fires on
 * either of two crosses. Two private flags carry the open-trade state from bar to bar, so
 * OnCalculate must see bars in increasing index order. The final Open and Close triggers also
 * check the platform's actual position counts.
 */
using System.Xml.Serialization;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Entities;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Trend Trigger Factor (TTF) Reversal System",
        "{DF1108B3-EB55-45F9-B305-12A7B2D9351F}",
        Format = "Trend Trigger Factor (TTF) Reversal System\r\nTTF (%periods%) = %TTF%, TTF OB/OS Levels = %TTFOBL% / %TTFOSL%",
        IsOverlay = false,
        Description = @"
Overview

This trading system uses the Trend Trigger Factor (TTF) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = TTF crosses above its OverSold Level

Long Exit = TTF crosses below its OverBought Level OR TTF crosses below its OverSold Level

Short Entry = TTF crosses below its OverBought Level

Short Exit = TTF crosses above its OverSold Level OR TTF crosses above its OverBought Level

")]
    public class TrendTriggerFactorReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        #region Variables
        private TrendTriggerFactorIndicator _indicator;
        #endregion

        #region Inputs
        [Parameter("TTF Periods", ParameterType.Integer, DefaultValue = 15, MinValue = 1, MaxValue = 9999)]
        public int periods { get; set; }

        [Parameter("TTF OverBought Level", ParameterType.Integer, DefaultValue = 100, MinValue = 0, MaxValue = 9999)]
        public int TTFOBL { get; set; }

        /// <summary>
        /// Overbought is limited to 0..9999 and oversold to -9999..0, so the oversold level can
        /// never be above the overbought one. The defaults are 100 and -100.
        /// </summary>
        [Parameter("TTF OverSold Level", ParameterType.Integer, DefaultValue = -100, MinValue = -9999, MaxValue = 0)]
        public int TTFOSL { get; set; }

        #endregion

        #region Outputs/Triggers
        [Output("TTF ", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries TTF
        {
            get { return _indicator.Ttf; }
        }

        [Output("TTF OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries TTFOBLevel { get; private set; }

        [Output("TTF OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries TTFOSLevel { get; private set; }

        [Trigger("Long Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }
#endregion


        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<TrendTriggerFactorIndicator>
                (i =>
                {
                    i.Periods = periods;
                    
                });

            // The levels are fixed at initialization; later changes to TTFOBL or TTFOSL do not
            // move these series.
            TTFOBLevel = CreateConstantSeries(TTFOBL);
            TTFOSLevel = CreateConstantSeries(TTFOSL);
        }

        #region trade control

        private bool LongTradeAlert, ShortTradeAlert;

        #endregion

        protected override void OnCalculate(int index)
        {
            // crossOSup tests TTF crossing the oversold level with TTF as the first argument, the
            // order used for the long entry.
            var crossOSup = All.Cross(TTF, TTFOSLevel, index);
            // crossUpOB and crossDnOB both put TTF second, which tests the reverse direction.
            // crossUpOB uses the oversold level even though its name says OB.
            var crossUpOB = All.Cross(TTFOSLevel, TTF, index);
            var crossDnOB = All.Cross(TTFOBLevel, TTF, index);

            // Equivalent to crossUpOB || crossDnOB.
            var longExit = crossUpOB ? true : crossDnOB;

            // Makes the same call as crossDnOB, kept under its own name for the short entry.
            var crossOBdn = All.Cross(TTFOBLevel, TTF, index);
            // crossDnOS tests against the overbought level and crossOSdn against the oversold
            // level, both with TTF first, the same direction as crossOSup.
            var crossDnOS = All.Cross(TTF, TTFOBLevel, index);
            var crossOSdn = All.Cross(TTF, TTFOSLevel, index);

            // Equivalent to crossDnOS || crossOSdn. Since crossOSdn is the same call as crossOSup,
            // shortExit is true on every bar where crossOSup is true.
            var shortExit = crossDnOS ? true : crossOSdn;

            // Because crossOSup implies shortExit, this reduces to: no long flag from the previous
            // bar and crossOSup. A set short flag does not block the long entry.
            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && crossOSup) ||
                                LongTradeAlert == false && shortExit && crossOSup;
            LongExitSignal[index] = LongTradeAlert ? longExit : false;

            // crossOBdn is the same call as crossDnOB and so implies longExit. A short entry
            // therefore needs only no short flag and crossOBdn.
            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && crossOBdn) ||
                                 ShortTradeAlert == false && longExit && crossOBdn;
            ShortExitSignal[index] = ShortTradeAlert ? shortExit : false;

            // Updated only after the signals are written, so the next bar sees this bar's state.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // The position counts gate the triggers, so a trade opens only when that side is flat
            // and closes only when that side holds a position.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
