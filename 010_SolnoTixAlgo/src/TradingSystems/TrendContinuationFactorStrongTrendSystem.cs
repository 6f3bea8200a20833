/*
 * Trades the Trend Continuation Factor against a constant zero line. It goes long when Plus TCF
 * crosses zero and short when Minus TCF crosses zero, and the LEC and SEC parameters pick each
 * side's exit rule. Two private flags carry whether a long or short trade counts as open from one
 * bar to the next, so OnCalculate must be called once per bar in increasing index order. Entry
 * signals are blocked while the same side's flag is set, and exit signals are raised only while it
 * is set. The final Open and Close triggers are also gated on the platform's actual buy and sell
 * position counts.
 */
using System.Xml.Serialization;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Entities;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Trend Continuation Factor Strong Trend System",
        "{575DD927-A34A-4BEE-A181-A951EA421737}",
        Format = "Trend Continuation Factor Strong Trend System\r\nPlus TCF (%Price%,%Period%) = %PlusTCF%, Minus TCF (%Price%,%Period%) = %MinusTCF%",
        IsOverlay = false,
        Description = @"
Overview

This trading system uses the Trend Continuation Factor indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Plus TCF crosses above Zero

Long Exit = Your choice of: Plus TCF crosses below Zero OR Plus TCF crosses below Minus TCF

Short Entry = Minus TCF crosses above Zero

Short Exit = Your choice of: Minus TCF crosses below Zero or Minus TCF crosses below Plus TCF

A strong uptrend is defined as Plus TCF being greater than zero. Conversely, a strong downtrend is defined as Minus TCF being greater than zero.

")]
    public class TrendContinuationFactorStrongTrendSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        #region Variables
        private TrendContinuationFactorIndicator _indicator;
        #endregion

        #region Inputs
        [Parameter("TCF Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Period is limited to 1..100 in this system.
        /// </summary>
        [Parameter("TCF Periods", ParameterType.Integer, DefaultValue = 35, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }
        
        /// <summary>
        /// The chosen value decides whether OnCalculate uses the zero-line cross or the
        /// line-against-line cross as the long exit; SEC does the same for the short side.
        /// </summary>
        [Parameter("Choose Long Exit Condition...", ParameterType.Enumeration, DefaultValue = LongExitCondition.PlusTCF_below_MinusTCF)]
        public LongExitCondition LEC { get; set; }

        [Parameter("Choose Short Exit Condition...", ParameterType.Enumeration, DefaultValue = ShortExitCondition.MinusTCF_below_PlusTCF)]
        public ShortExitCondition SEC { get; set; }

        #endregion

        #region Outputs/Triggers

        [Output("Plus TCF", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries PlusTCF
        {
            get { return _indicator.PlusTCF; }
        }

        [Output("Minus TCF", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries MinusTCF
        {
            get { return _indicator.MinusTCF; }
        }

        /// <summary>
        /// Set in OnInitialize to a constant 0 series, so that zero can be passed to All.Cross like
        /// any other series.
        /// </summary>
        [Output("TCF Zero Level", Color = OutputColor.Black, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries TcfZeroLevel { get; private set; }

        [Trigger("Long Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }
        
        public enum LongExitCondition
        {
            PlusTCF_below_zero,
            PlusTCF_below_MinusTCF
        }

        public enum ShortExitCondition
        {
            MinusTCF_below_zero,
            MinusTCF_below_PlusTCF
        }

        [Trigger("TCF Strong UpTrend")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries TcfStrongLongTrend { get; set; }

        [Trigger("TCF Strong DownTrend")]
        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries TcfStrongShortTrend { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<TrendContinuationFactorIndicator>
                (i =>
                {
                    i.Price = Price;
                    i.Period = Period;
                });

            TcfZeroLevel = CreateConstantSeries(0);
        }

        #region trade control

        /// <summary>
        /// Hold the All.SignalFlag results from the previous bar. Both start false, so the first
        /// entry of either side needs only its cross.
        /// </summary>
        private bool LongTradeAlert, ShortTradeAlert;

        #endregion

        protected override void OnCalculate(int index)
        {
            // With PlusTCF as the first argument, this tests Plus TCF crossing above zero, which
            // matches the Description's long entry.
            var crossAboveZero = All.Cross(PlusTCF, TcfZeroLevel, index);

            // PlusTCF_below_zero swaps the zero-cross arguments. Any other value tests Minus TCF
            // crossing Plus TCF instead.
            var longExit = LEC == LongExitCondition.PlusTCF_below_zero ? 
                All.Cross(TcfZeroLevel, PlusTCF, index) : All.Cross(MinusTCF, PlusTCF, index);

            // This tests Minus TCF crossing zero in the same argument order as the long entry,
            // which the Description gives as the short entry.
            var crossBelowZero = All.Cross(MinusTCF, TcfZeroLevel, index);

            var shortExit = SEC == ShortExitCondition.MinusTCF_below_zero ? 
                All.Cross(TcfZeroLevel, MinusTCF, index) : All.Cross(PlusTCF, MinusTCF, index);

            // A long entry needs no long flag from the previous bar, plus either no short flag or
            // a short exit on this same bar. Example: with the short flag set, no long flag,
            // crossAboveZero true and shortExit false, the result is false; with shortExit true,
            // it is true.
            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && crossAboveZero) ||
                                LongTradeAlert == false && shortExit && crossAboveZero;
            // Exit signals appear only while the previous bar's long flag is set; otherwise the
            // series gets false.
            LongExitSignal[index] = LongTradeAlert ? longExit : false;

            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && crossBelowZero) ||
                                 ShortTradeAlert == false && longExit && crossBelowZero;
            ShortExitSignal[index] = ShortTradeAlert ? shortExit : false;

            // Updated only after all four signals are written, so the next bar sees this bar's
            // state.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            
            // Each strong-trend flag compares its line with zero directly. Because they test
            // different lines, both can be true on the same bar.
            TcfStrongLongTrend[index] = PlusTCF[index] > TcfZeroLevel[index];
            TcfStrongShortTrend[index] = MinusTCF[index] > TcfZeroLevel[index];

            // A trade opens only when no position is held on that side and closes only when at
            // least one is held, so repeated signals do not stack positions.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
