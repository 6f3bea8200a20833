/*
 * Trades CCI reversals between an overbought and an oversold constant level, with separate entry
 * and exit signals for each side. OnInitialize builds the indicator and the level series. For each
 * bar, OnCalculate runs eight crossing tests and derives entry and exit signals from them and from
 * two flags left by the previous call. It then updates those flags and sets open and close
 * triggers gated by the current position counts. Because the flags persist between calls, the
 * outcome for a bar depends on the bars handled before it.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem(
        "Commodity Channel Index (CCI) Reversal System",
        "{1385CB01-4214-4153-BBBD-C3F204DEB1C7}",
        Format =
            "Commodity Channel Index (CCI) Reversal System\r\nCCI (%Price%,%Period%,%Mode%) = %CCIndex%, CCI OB/OS Levels = %CCIOBL% / %CCIOSL%",
        IsOverlay = false,
        Description =
            @"
Overview

This trading system uses the Commodity Channel Index (CCI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = CCI crosses above its OverSold Level

Long Exit = CCI crosses below its OverBought Level OR CCI crosses below its OverSold Level

Short Entry = CCI crosses below its OverBought Level

Short Exit = CCI crosses above its OverSold Level OR CCI crosses above its OverBought Level

"
    )]
    public class CommodityChannelIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        #region Private Fields

        private CommodityChannelIndexIndicator _indicator;

        /// <summary>
        /// Read at the top of OnCalculate as the state left by the previous bar and rewritten at
        /// its end. Both start false, so the first bars can produce entries but no exits.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        #endregion Private Fields

        #region Public Properties

        [Parameter("CCI Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("CCI Formula Calculation Method", ParameterType.Enumeration,
            DefaultValue = CommodityChannelIndexIndicatorMode.DonaldLambertFormula)]
        public CommodityChannelIndexIndicatorMode Mode { get; set; }

        [Parameter("CCI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.TypicalPrice)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Only the overbought and oversold levels feed the crossing tests; the mid line at 0 is
        /// drawn for reference.
        /// </summary>
        [Parameter("CCI OverBought Level", ParameterType.Integer, DefaultValue = 100, MinValue = 0)]
        public int CCIOBL { get; set; }

        [Parameter("CCI OverSold Level ", ParameterType.Integer, DefaultValue = -100, MaxValue = 0, MinValue = -9999)]
        public int CCIOSL { get; set; }

        [Output("CCI", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries CCIndex
        {
            get { return _indicator.CCIndex; }
        }

        [Output("CCI OB Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries CCIOBLevel { get; private set; }

        [Output("CCI Mid Level", Color = OutputColor.Black, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries CCIMidLevel { get; private set; }

        [Output("CCI OS Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries CCIOSLevel { get; private set; }

        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        [Alert("Long exit signal detected!", "others")]
        [Trigger("Long exit Signal")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        [Alert("Short exit signal detected!", "others")]
        [Trigger("Short exit Signal")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion Public Properties

        #region Override Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<CommodityChannelIndexIndicator>(e =>
            {
                e.Mode = Mode;
                e.Period = Period;
                e.Price = Price;
            });

            CCIOBLevel = CreateConstantSeries(CCIOBL);
            CCIOSLevel = CreateConstantSeries(CCIOSL);
            CCIMidLevel = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // Operand order sets the direction. CCI-first calls on the oversold level give
            // entries, and level-first calls give the long exits. longSetup3 is the same call as
            // shortSetup1, and shortSetup3 the same as longSetup1.
            var longSetup1 = All.Cross(CCIndex, CCIOSLevel, index);
            var longSetup2 = All.Cross(CCIOSLevel, CCIndex, index);
            var longSetup3 = All.Cross(CCIOBLevel, CCIndex, index);
            var longSetup4 = longSetup2 || longSetup3;
            var shortSetup1 = All.Cross(CCIOBLevel, CCIndex, index);
            var shortSetup2 = All.Cross(CCIndex, CCIOBLevel, index);
            var shortSetup3 = All.Cross(CCIndex, CCIOSLevel, index);
            var shortSetup4 = shortSetup2 || shortSetup3;
            // && binds tighter than ||, so this reads (no long flag, no short flag, longSetup1) or
            // (no long flag, shortSetup4, longSetup1). Since shortSetup3 equals longSetup1,
            // shortSetup4 is true whenever longSetup1 is, so the second clause lets a long entry
            // fire while the short flag is set.
            LongSignal[index] = !LongTradeAlert && !ShortTradeAlert && longSetup1 || !LongTradeAlert && shortSetup4 && longSetup1;
            // An exit is reported only while the long flag from the previous bar is set; otherwise
            // the result is false regardless of the crossing.
            LongExitSignal[index] = !LongTradeAlert ? false : longSetup4;
            ShortSignal[index] = !ShortTradeAlert && !LongTradeAlert && shortSetup1 || !ShortTradeAlert && longSetup4 && shortSetup1;
            ShortExitSignal[index] = !ShortTradeAlert ? false : shortSetup4;
            // Runs after all four signals for this index are written, so the updated flags steer
            // the next call, not this one.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);
            // Sets the order triggers directly instead of through SetBuySellTriggers. An entry
            // opens only when no position of that side exists, and an exit closes only when at
            // least one does.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }

        #endregion Override Methods
    }
}
