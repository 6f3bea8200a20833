/*
 * Turns a Kaufman's Efficiency Ratio series into long and short entry and exit alerts, and then
 * into buy and sell open and close triggers. It does this by watching KER cross two user-set
 * threshold levels and zero. OnInitialize builds the indicator and three constant level series
 * once. OnCalculate then runs per bar: first the crossing booleans, then the four signal series,
 * then the two alert flags that gate signals on the following call. LongTradeAlert and
 * ShortTradeAlert are the only state carried between calls, so each bar's signals depend on the
 * flags left by the preceding OnCalculate. The zero-cross alerts and trend shading never feed the
 * order triggers.
 */
using System;

using SolnoTix;
using SolnoTix.Algo;

using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Utilities;


namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Kaufman's Efficiency Ratio UpTrend / DownTrend System",
@"{EEF3199E-01F0-4520-A5F7-9B211F8F6DEB}",
Format = @"Kaufman's Efficiency Ratio UpTrend / DownTrend System
KER (%prc%,%periods%) = %KER%, UpTrend / DownTrend Levels = %UTTL% / %DTTL%",
IsOverlay = false, Description = @"Overview

This trading system uses Kaufman`s Efficiency Ratio to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = KER crosses above UpTrend Threshold Level

Long Exit = Your choice of: KER crosses below UpTrend Threshold OR KER crosses below Zero OR KER crosses below DownTrend Threshold

Short Entry = KER crosses below DownTrend Threshold Level

Short Exit = Your choice of: KER crosses above DownTrend Threshold OR KER crosses above Zero OR KER crosses above UpTrend Threshold

Note: This trading system`s ""Provide Supplemental Alert Signals?"" setting lets you choose to show/hide additional potential exit signals. These supplemental exit signals generate alerts only; they are not considered for automated trading while the system is running in Auto-Trade Mode.
")]
    public class KaufmansEfficiencyRatioUprendDownTrendSystem : TradableTradingSystem, INotAlwaysInTheMarket
    {
        #region Parameters

        [Parameter("Kaufman's Efficiency Ratio Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType prc { get; set; }

        [Parameter("Kaufman's Efficiency Ratio Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int periods { get; set; }

        /// <summary>
        /// UTTL and DTTL are copied into constant series in OnInitialize, so changing them takes
        /// effect only after the system is initialized again. The ranges keep the up level at or
        /// above zero and the down level at or below zero.
        /// </summary>
        [Parameter("UpTrend Threshold Level", ParameterType.Double, DefaultValue = 30.0, MinValue = 0.0, MaxValue = 100.0)]
        public double UTTL { get; set; }

        [Parameter("DownTrend Threshold Level", ParameterType.Double, DefaultValue = -30.0, MinValue = -100.0, MaxValue = 0.0)]
        public double DTTL { get; set; }

        /// <summary>
        /// Picks which downward crossing ends a long alert; KERTrendEnd in OnCalculate shows how
        /// each value maps to a level.
        /// </summary>
        [Parameter("Choose Long Exit Condition...", ParameterType.Enumeration, DefaultValue = ExitConditionType.KER_below_DownTrendThreshold)]
        public ExitConditionType LExitC { get; set; }

        [Parameter("Choose Short Exit Condition...", ParameterType.Enumeration, DefaultValue = ExitConditionType.KER_above_UpTrendThreshold)]
        public ExitConditionType SExitC { get; set; }

        /// <summary>
        /// Affects only the two zero-cross trigger series; the order triggers ignore it.
        /// </summary>
        [Parameter("Provide Supplemental Alert Signals?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo SDS { get; set; }

        #endregion

        #region Private Fields

        /// <summary>
        /// Created in OnInitialize; the KER output reads straight from it.
        /// </summary>
        KaufmansEfficiencyRatioIndicator _indicator;

        /// <summary>
        /// True while a long alert is treated as open. It is written only at the end of
        /// OnCalculate, so during a call it still holds the value from the previous call.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        #endregion

        #region Outputs

        /// <summary>
        /// Exposes the indicator's own series, so it is usable only after OnInitialize has created
        /// _indicator.
        /// </summary>
        [Output("Kaufman's Efficiency Ratio", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Olive)]
        public IIndicatorDataSeries KER
        {
            get
            {
                return _indicator.KER;
            }
        }

        [Output("KER UpTrend Threshold", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries KERUpTrendLevel { get; private set; }

        [Output("KER DownTrend Theshold", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries KERDownTrendLevel { get; private set; }

        [Output("KER Zero Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries KERZeroLevel { get; private set; }

        #endregion

        #region Triggers


        [Trigger("Long Entry Signal")]
        [Alert("Long entry signal detected! KER crossed above the UpTrend Theshold.", "others")]
        [Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected! Your specified KER condition has been met.", "others")]
        [Graphics(Symbol.Exit, OutputColor.DarkGreen, SymbolLocation.Above)]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Entry Signal")]
        [Alert("Short entry signal detected! KER crossed below DownTrend Theshold.", "others")]
        [Graphics(Symbol.ArrowDown, OutputColor.Pink, SymbolLocation.Below)]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected! Your specified KER condition has been met.", "others")]
        [Graphics(Symbol.Exit, OutputColor.Pink, SymbolLocation.Above)]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        [Trigger("KER - Zero UpCross")]
        [Alert("Kaufman's Efficiency Ratio crossed above zero!", "others")]
        [Graphics(Symbol.ArrowUp, OutputColor.Blue, SymbolLocation.Below, SymbolSize  = SymbolSize.Small)]
        public ITriggerDataSeries KER_KERZeroLevel_UpCross { get; set; }

        [Trigger("KER - Zero DownCross")]
        [Alert("Kaufman's Efficiency Ratio crossed below zero!", "others")]
        [Graphics(Symbol.ArrowDown, OutputColor.Orange, SymbolLocation.Above, SymbolSize = SymbolSize.Small)]
        public ITriggerDataSeries KER_KERZeroLevel_DownCross { get; set; }

        /// <summary>
        /// Shading series set each bar from KER against zero, independent of the alert flags and of
        /// open positions.
        /// </summary>
        [Trigger("KER Long Trend")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue, Pattern = FillPatern.Solid)]
        public ITriggerDataSeries KERLongTrend { get; set; }

        [Trigger("KER Short Trend")]
        [Trend(Symbol.ArrowDown, OutputColor.LightRed, Pattern = FillPatern.Solid)]
        public ITriggerDataSeries KERShortTrend { get; set; }

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The indicator takes periods and prc before any OnCalculate runs. The levels are
            // built as series so All.Cross can compare KER with them bar by bar.
            _indicator = CreateIndicator<KaufmansEfficiencyRatioIndicator>(p => { p.Period = periods; p.PriceType = prc; });
            KERUpTrendLevel = CreateConstantSeries(UTTL);
            KERDownTrendLevel = CreateConstantSeries(DTTL);
            KERZeroLevel = CreateConstantSeries(0.0);
        }

        /// <summary>
        /// Steps run in a fixed order: crossings, signals, flags, supplemental alerts, shading,
        /// orders. Moving the flag update above the signals would make them read this bar's flags
        /// instead of the previous call's. All.Cross(a, b) is used as "a crosses above b", which
        /// matches the alert texts.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // Set Core Logic: KER conditions

            bool KERTrendBreak = All.Cross(KER, KERUpTrendLevel, index);

            // LExitC picks the level KER must drop through to end a long.
            // KER_above_UpTrendThreshold selects the up-trend level and KER_below_Zero selects
            // zero. Any other value, including the default KER_below_DownTrendThreshold, selects
            // the down-trend level, which makes this equal to KERTrendBreakForSExit.
            bool KERTrendEnd = LExitC == ExitConditionType.KER_above_UpTrendThreshold ?
                All.Cross(KERUpTrendLevel, KER, index) : LExitC == ExitConditionType.KER_below_Zero ?
                All.Cross(KERZeroLevel, KER, index) : All.Cross(KERDownTrendLevel, KER, index);

            // Short-entry crossing: KER moving below the down-trend level.
            bool KERTrendBreakForSExit = All.Cross(KERDownTrendLevel, KER, index);

            // SExitC mirrors LExitC. KER_below_DownTrendThreshold selects the down-trend level,
            // KER_below_Zero selects zero, and anything else, including the default
            // KER_above_UpTrendThreshold, selects the up-trend level, so by default this equals
            // KERTrendBreak. The long entry uses it as a gate. With no alert open, any
            // KERTrendBreak fires. While a short alert is open, a long entry fires only when this
            // crossing and KERTrendBreak happen on the same bar, which the defaults allow, so a
            // short exit and a long entry can share one bar.
            bool KERTrendEndForSExit = SExitC == ExitConditionType.KER_below_DownTrendThreshold ?
                All.Cross(KER, KERDownTrendLevel, index) : SExitC == ExitConditionType.KER_below_Zero ?
                All.Cross(KER, KERZeroLevel, index) : All.Cross(KER, KERUpTrendLevel, index);

            // Set Core Logic: Entry and Exit Trigger States

            LongEntrySignal[index] = !LongTradeAlert && !ShortTradeAlert && KERTrendBreak == true ? true :
                (LongTradeAlert ? false : !KERTrendEndForSExit ? false : KERTrendBreak);

            // A long exit fires only while a long alert from an earlier call is still open;
            // otherwise the chosen exit crossing is ignored.
            LongExitSignal[index] = !LongTradeAlert ? false : KERTrendEnd == true ? true : false;

            // Mirror of the long entry. With no alert open, a down-trend break fires. During an
            // open long alert it fires only on a bar that also has KERTrendEnd. It never fires
            // while a short alert is already open.
            ShortEntrySignal[index] = !ShortTradeAlert && !LongTradeAlert && KERTrendBreakForSExit == true ? true :
                            (ShortTradeAlert ? false : !KERTrendEnd ? false : KERTrendBreakForSExit);

            // Fires only while a short alert is open, on the crossing chosen by SExitC.
            ShortExitSignal[index] = !ShortTradeAlert ? false : KERTrendEndForSExit == true ? true : false;

            // Set Flag for Long/Short Trade Alert

            LongTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);

            // Both flags are refreshed only after all four signals are written, so the next call's
            // entry and exit rules see whether an alert was left open here.
            ShortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // Optional Supplemental Alert Logic: Alert Superfluous Trend Signals

            KER_KERZeroLevel_UpCross[index] = SDS == YesNo.No ?
                false : !ShortExitSignal[index] && All.Cross(KER, KERZeroLevel, index);

            // Zero crossings are alerted only when SDS is Yes. Each is suppressed on a bar where
            // the exit in the same direction already fires, since that exit may be the very same
            // zero crossing.
            KER_KERZeroLevel_DownCross[index] = SDS == YesNo.No ?
                false : !LongExitSignal[index] && All.Cross(KERZeroLevel, KER, index);

            // Set KER Long/Short Trend Indicators

            KERLongTrend[index] =
                KER[index].Greater(KERZeroLevel[index]).ToBool();

            // Shading follows the sign of KER relative to the zero series, regardless of alerts or
            // positions.
            KERShortTrend[index] =
                KER[index].Less(KERZeroLevel[index]).ToBool();


            // Set Buy / Sell / Close Triggers

            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            // Orders follow the signals but are gated by live position counts: a buy opens only
            // when no buy position exists and closes only when one does. The sell side uses the
            // sell count the same way.
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }

        #endregion
    }
}
