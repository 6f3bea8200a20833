/*
 * Trades CCI moves through fixed control levels; entries require a return through zero, and exits
 * depend on whether the extreme level was reached. OnInitialize builds the CCI and five constant
 * level series from the parameters. On each bar, OnCalculate derives entry setups and exit
 * conditions, then turns them into entry and exit signals gated by two alert flags kept in fields
 * between calls. Finally it sets the open and close triggers against the actual buy and sell
 * position counts. Because the flags carry over from the previous call, each bar's result depends
 * on the calls made before it.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Commodity Channel Index (CCI) Complex Cross System", "{965541C0-C1DC-4B39-8CD3-35EF73F7A48B}",
         Format =
             @"Commodity Channel Index (CCI) Complex Cross System
CCI (%Price%,%Period%,%Mode%) = %CCIndex%, Ctrl Levels = +/-%CCI_Control_Levels%, Ext Levels = +/-%CCI_Extreme_Levels%",
         IsOverlay = false,
         Description = @"
Overview

This trading system uses the Commodity Channel Index (CCI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = CCI crosses above the CCI + Control Level, but only if CCI has crossed below and then above zero since the 2nd most recent occurrence of CCI crossing above the CCI + Control Level

Long Exit = If CCI crosses above the CCI + Extreme Level, then Long Exit occurs when CCI crosses below CCI + Control Level; however, if CCI does not cross above the CCI + Extreme Level, then Long Exit occurs when CCI crosses below zero

Short Entry = CCI crosses below the CCI - Control Level, but only if CCI has crossed above and then below zero since the 2nd most recent occurrence of CCI crossing below the CCI - Control Level

Short Exit = If CCI crosses below the CCI - Extreme Level, then Short Exit occurs when CCI crosses above CCI - Control Level; however, if CCI does not cross below the CCI - Extreme Level, then Short Exit occurs when CCI crosses above zero

")]
    [GreaterOrEual("CCI_Control_Levels", "CCI_Extreme_Levels", "Input Error: \"CCI +/- Control Level\" value cannot be greater than or equal to \"CCI +/- Extreme Level\" value")]
    public class CommodityChannelIndexComplexCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private CommodityChannelIndexIndicator _indicator;

        // Whether a long or short trade is currently flagged as open by the alert logic. Each flag
        // is set at the end of OnCalculate and read by the next call, separately from real
        // positions.
        private bool LongTradeAlert;
        private bool ShortTradeAlert;


        #region Parameters

        [Parameter("CCI Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("CCI Formula Calculation Method", ParameterType.Enumeration, DefaultValue = CommodityChannelIndexIndicatorMode.DonaldLambertFormula, IsReadOnly = true)]
        public CommodityChannelIndexIndicatorMode Mode { get; set; }

        [Parameter("CCI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.TypicalPrice)]
        public DataSeriesType Price { get; set; }

        // Used as plus and minus levels; the class attribute rejects a control level greater than
        // or equal to the extreme level.
        [Parameter("CCI +/- Control Level", ParameterType.Integer, DefaultValue = 40, MinValue = 0)]
        public int CCI_Control_Levels { get; set; }

        [Parameter("CCI +/- Extreme Level ", ParameterType.Integer, DefaultValue = 100, MinValue = 0)]
        public int CCI_Extreme_Levels { get; set; }

        #endregion


        #region Outputs

        [Output("CCI", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries CCIndex { get { return _indicator.CCIndex; } }

        [Output("CCI Mid Level", Color = OutputColor.Black, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries CCI_MidLevel { get; private set; }

        [Output("CCI Control Level (+)", Color = OutputColor.Blue, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries CCI_Control_Level_P { get; private set; }

        [Output("CCI Extreme Level (+)", Color = OutputColor.Red, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries CCI_Extreme_Level_P { get; private set; }

        [Output("CCI Control Level (-)", Color = OutputColor.Blue, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries CCI_Control_Level_N { get; private set; }

        [Output("CCI Extreme Level (-)", Color = OutputColor.Red, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries CCI_Extreme_Level_N { get; private set; }

        #endregion


        #region Triggers

        [Trigger("Long exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        [Trigger("CCI Long Trend"), Trend(Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries CciLongTrend { get; set; }

        [Trigger("CCI Short Trend"), Trend(Symbol.ArrowDown, OutputColor.Red)]
        public ITriggerDataSeries CciShortTrend { get; set; }

        #endregion


        #region Variables

        public IIndicatorDataSeries _BarCount { get; set; }
        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }
        public ITriggerDataSeries LongEntrySetup { get; set; }
        public ITriggerDataSeries ShortEntrySetup { get; set; }

        #endregion


        #region Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<CommodityChannelIndexIndicator>(
                        e =>
                            {
                                e.Mode = Mode;
                                e.Period = Period;
                                e.Price = Price;
                            });

            // Constant series at 0 and at plus and minus each level, fixed from the parameters at
            // initialization, so crosses and comparisons can treat the levels like any other
            // series.
            CCI_MidLevel = CreateConstantSeries(0);
            CCI_Control_Level_P = CreateConstantSeries(CCI_Control_Levels);
            CCI_Extreme_Level_P = CreateConstantSeries(CCI_Extreme_Levels);
            CCI_Control_Level_N = CreateConstantSeries(-CCI_Control_Levels);
            CCI_Extreme_Level_N = CreateConstantSeries(-CCI_Extreme_Levels);
        }

        protected override void OnCalculate(int index)
        {
            // This value counts up toward index 0: with 500 bars, index 0 gives 500 and index 10
            // gives 490. A larger value therefore marks a bar nearer index 0, which lets ValueWhen
            // results be compared to tell which event came later.
            _BarCount[index] = CCIndex.Count - index;

            #region Setups

            // A state test, true on every bar where CCI is above the level, not only on the bar
            // where it crosses.
            LongEntryCond1[index] = CCIndex[index] > CCI_Control_Level_P[index];

            var lec_1 = All.ValueWhen(_BarCount, index, 1, i => CCIndex[i] < CCI_MidLevel[i]);
            var lec_2 = All.ValueWhen(_BarCount, index, 2, i => LongEntryCond1[i]);

            // Holds only if the last bar with CCI below zero is nearer index 0 than the second
            // occurrence of LongEntryCond1. For example, 490 against 480 passes and 470 against
            // 480 fails.
            LongEntrySetup[index] =
                !LongEntryCond1[index] ? false : lec_1 > lec_2;

            // If the last bar above the extreme level is no farther back than the last long setup,
            // the exit is CCI crossing below the +control level; otherwise it is CCI crossing
            // below zero. Equal counts choose the control-level exit.
            var myLongExit = 
                All.BarsSince(CCIndex, index, i => CCIndex[i] > CCI_Extreme_Level_P[i])
                <=
                All.BarsSince(LongEntrySetup, index)
                ? All.Cross(CCI_Control_Level_P, CCIndex, index)
                : All.Cross(CCI_MidLevel, CCIndex, index);

            // The short side mirrors the long steps, using the negative levels and reversed
            // comparisons.
            ShortEntryCond1[index] = CCIndex[index] < CCI_Control_Level_N[index];

            var sec_1 = All.ValueWhen(_BarCount, index, 1, i => CCIndex[i] > CCI_MidLevel[i]);
            var sec_2 = All.ValueWhen(_BarCount, index, 2, i => ShortEntryCond1[i]);

            ShortEntrySetup[index] =
                !ShortEntryCond1[index] ? false : sec_1 > sec_2;

            var myShortExit = 
                All.BarsSince(CCIndex, index, i => CCIndex[i] < CCI_Extreme_Level_N[i])
                <=
                All.BarsSince(ShortEntrySetup, index)
                ? All.Cross(CCIndex, CCI_Control_Level_N, index)
                : All.Cross(CCIndex, CCI_MidLevel, index);

            #endregion


            #region Trade Logic

            // Enters long when no trade is flagged, or when no long is flagged and a short exits
            // on this bar; the second case allows a reversal on the same bar.
            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && LongEntrySetup[index]) ||
                                (!LongTradeAlert && myShortExit && LongEntrySetup[index]);

            // An exit is raised only while a long is flagged, so exit conditions before any entry
            // are ignored.
            LongExitSignal[index] = !LongTradeAlert ? false : myLongExit;

            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && ShortEntrySetup[index]) ||
                                 (!ShortTradeAlert && myLongExit && ShortEntrySetup[index]);

            ShortExitSignal[index] = !ShortTradeAlert ? false : myShortExit;


            // Updated after all four signals are written, so this bar's signals used the flags
            // from the previous call.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            #endregion


            CciLongTrend[index] = CCIndex[index] > CCI_MidLevel[index];
            CciShortTrend[index] = CCIndex[index] < CCI_MidLevel[index];

            // Position counts from Trading are checked on top of the alert flags: a buy opens only
            // when no buy is open, and closes only when one exists.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }

        #endregion
    }
}
