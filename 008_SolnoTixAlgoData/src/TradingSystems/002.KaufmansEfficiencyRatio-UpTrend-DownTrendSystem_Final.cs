/*
 * Turns Kaufman's Efficiency Ratio into long and short entry and exit triggers, plus buy and sell
 * order flags. OnInitialize builds the ratio indicator and three flat reference series: the two
 * threshold levels and zero. OnCalculate then compares the ratio with them one bar at a time. Two
 * boolean fields carry the long and short state from one OnCalculate call to the next, so the
 * entry and exit checks on a bar read the state left by the previous call. Order flags also depend
 * on the live buy and sell position counts.
 */
using System;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo.Interfaces;
using IxneDor.Algo;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Kaufman's Efficiency Ratio UpTrend / DownTrend System", "{EEF3199E-01F0-4520-A5F7-9B211F8F6DEB}",
     Format = "Kaufman's Efficiency Ratio UpTrend / DownTrend System\nKER (%prc%,%periods%) = %KER%, UpTrend / DownTrend Levels = %UTTL% / %DTTL%", 
     IsOverlay = false,
     Description = @"Overview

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
        /// <summary>
        /// The KER output property reads straight through this field, so that output is usable only
        /// after OnInitialize has created it.
        /// </summary>
        private KaufmansEfficiencyRatioIndicator _indicator;

        #region Settings

        [Parameter("Kaufman's Efficiency Ratio Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType prc { get; set; }
        [Parameter("Kaufman's Efficiency Ratio Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int periods { get; set; }

        /// <summary>
        /// The attribute limits this to 0..100. It is copied into a constant series once at
        /// initialisation, so changing it later does not move the level OnCalculate uses.
        /// </summary>
        [Parameter("UpTrend Threshold Level", ParameterType.Double, DefaultValue = 30d, MinValue = 0d, MaxValue = 100d)]
        public double UTTL { get; set; }
        [Parameter("DownTrend Threshold Level", ParameterType.Double, DefaultValue = -30d, MinValue = -100d, MaxValue = 0d)]
        public double DTTL { get; set; }
        [Parameter("Choose Long Exit Condition...", ParameterType.Enumeration, DefaultValue = ExitConditionType.KER_below_DownTrendThreshold)]
        public ExitConditionType LExitC { get; set; }
        [Parameter("Choose Short Exit Condition...", ParameterType.Enumeration, DefaultValue = ExitConditionType.KER_above_UpTrendThreshold)]
        public ExitConditionType SExitC { get; set; }
        /// <summary>
        /// Yes turns on the two zero-cross alert triggers. No order flag below reads them.
        /// </summary>
        [Parameter("Provide Supplemental Alert Signals?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo SDS { get; set; }

        #endregion

        #region Outputs

        [Output("Kaufman's Efficiency Ratio", Style = LineStyle.Solid, Color = OutputColor.Gray, Thickness = 2)]
        public IIndicatorDataSeries KER
        {
            get { return _indicator.KER; }
        }
        [Output("KER UpTrend Threshold", Style = LineStyle.Dot, Color = OutputColor.Red, Thickness = 1)]
        public IDataSeries KERUpTrendLevel { get; private set; }
        [Output("KER DownTrend Theshold", Style = LineStyle.Dot, Color = OutputColor.Red, Thickness = 1)]
        public IDataSeries KERDownTrendLevel { get; private set; }
        [Output("KER Zero Level", Style = LineStyle.Dot, Color = OutputColor.Black, Thickness = 1)]
        public IDataSeries KERZeroLevel { get; private set; }

        #endregion

        #region Triggers

        [Trigger("Long Entry Signal"), Alert("Long entry signal detected! KER crossed above the UpTrend Theshold.", "others")]
        public ITriggerDataSeries LongEntrySignal { get; set; }
        [Trigger("Long Exit Signal"), Alert("Long exit signal detected! Your specified KER condition has been met.", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }
        [Trigger("Short Entry Signal"), Alert("Short entry signal detected! KER crossed below DownTrend Theshold.", "others")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }
        [Trigger("Short Exit Signal"), Alert("Short exit signal detected! Your specified KER condition has been met.", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }
        [Trigger("KER - Zero UpCross"), Alert("Kaufman's Efficiency Ratio crossed above zero!", "others")]
        public ITriggerDataSeries KER_KERZeroLevel_UpCross { get; set; }
        [Trigger("KER - Zero DownCross"), Alert("Kaufman's Efficiency Ratio crossed below zero!", "others")]
        public ITriggerDataSeries KER_KERZeroLevel_DownCross { get; set; }
        [Trigger("KER Long Trend")]
        public ITriggerDataSeries KERLongTrend { get; set; }
        [Trigger("KER Short Trend")]
        public ITriggerDataSeries KERShortTrend { get; set; }

        #endregion

        #region Custom variables

        /// <summary>
        /// These are written at the end of each OnCalculate and read at the start of the next call.
        /// Both start false, so the first entry needs no earlier exit.
        /// </summary>
        private bool LongTradeAlert, ShortTradeAlert;

        #endregion

        #region Initialize

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<KaufmansEfficiencyRatioIndicator>(p => { p.Period = periods; p.PriceType = prc; });

            KERUpTrendLevel = CreateConstantSeries(UTTL);
            KERDownTrendLevel = CreateConstantSeries(DTTL);
            KERZeroLevel = CreateConstantSeries(0);
        }
        #endregion

        #region Main

        protected override void OnCalculate(int index)
        {
            // All.Cross(a, b, index) is used throughout as a crossing above b, so swapping the
            // arguments gives the downward cross. Here it is KER rising through the upper level.
            bool UTCross = All.Cross(KER, KERUpTrendLevel, index);

            // Below-upper and below-zero each pick their own downward cross. Every other value,
            // including the default, falls through to KER crossing below the lower level.
            bool LEC = (LExitC == ExitConditionType.KER_below_UpTrendThreshold) ? (All.Cross(KERUpTrendLevel, KER, index))
                : (LExitC == ExitConditionType.KER_below_Zero) ? (All.Cross(KERZeroLevel, KER, index)) : (All.Cross(KERDownTrendLevel, KER, index));

            bool DTCross = All.Cross(KERDownTrendLevel, KER, index);

            // Short exits reuse the same enum. KER_below_DownTrendThreshold picks KER rising
            // through the lower level, and KER_below_Zero picks KER rising through zero. Any other
            // value, including the default, picks KER rising through the upper level.
            bool SEC = (SExitC == ExitConditionType.KER_below_DownTrendThreshold) ? (All.Cross(KER, KERDownTrendLevel, index))
                : (SExitC == ExitConditionType.KER_below_Zero) ? (All.Cross(KER, KERZeroLevel, index)) : (All.Cross(KER, KERUpTrendLevel, index));

            // A long starts from flat, or on a bar where a short exit fires while the short flag
            // is still set. With default settings SEC equals UTCross, so a flagged short bar where
            // KER rises through 30 fires both the short exit and the long entry. The short entry
            // mirrors this with LEC.
            LongEntrySignal[index] = ((!LongTradeAlert && !ShortTradeAlert) & UTCross) || ((!LongTradeAlert) & SEC & UTCross);
            // An exit fires only while the matching flag from the previous call is set.
            LongExitSignal[index] = LongTradeAlert & LEC;
            ShortEntrySignal[index] = ((!ShortTradeAlert && !LongTradeAlert) & DTCross) || ((!ShortTradeAlert) & LEC & DTCross);
            ShortExitSignal[index] = ShortTradeAlert & SEC;


            // These run only after all four signals are written, so this bar's entries and exits
            // shape what the next call reads.
            LongTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // A zero-cross alert is dropped on a bar where the opposite exit already fired. This
            // avoids a second alert when the chosen exit is the zero cross itself.
            KER_KERZeroLevel_UpCross[index] = SDS == YesNo.Yes && ShortExitSignal[index] == false && All.Cross(KER, KERZeroLevel, index);
            KER_KERZeroLevel_DownCross[index] = SDS == YesNo.Yes && LongExitSignal[index] == false && All.Cross(KERZeroLevel, KER, index);

            KERLongTrend[index] = KER[index].Greater(KERZeroLevel[index]).ToBool();
            KERShortTrend[index] = KER[index].Less(KERZeroLevel[index]).ToBool();

            // Orders follow the live position counts, not the flags. An entry is skipped while
            // that side already holds a position, and an exit is skipped when that side holds
            // none.
            OpenBuy[index] = (Trading.GetBuyPositionCount() == 0) && LongEntrySignal[index];
            CloseBuy[index] = (Trading.GetBuyPositionCount() > 0) && LongExitSignal[index];

            OpenSell[index] = (Trading.GetSellPositionCount() == 0) && ShortEntrySignal[index];
            CloseSell[index] = (Trading.GetSellPositionCount() > 0) && ShortExitSignal[index];
        }
        #endregion
    }
}
