/*
 * Builds an Ichimoku Kinko Huo indicator from three period settings and republishes its lines as
 * outputs. On each bar it computes the cloud's upper and lower edges, the optional weak and medium
 * alert series, the strong entry and exit triggers, and finally the order flags. Two alert flags
 * carry long and short state from one call to the next, so entries and exits can only alternate.
 * The steps in OnCalculate depend on each other's order. The cloud edges must exist before the
 * exit crosses read them, and the flags must update after the signals are written.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Ichimoku Kinko Huo \"Strong Signals\" System"
        , "{EA700E71-27DE-4125-BE5C-DA8963CB8135}"
        , Format = "Ichimoku Kinko Huo \"Strong Signals\" System\n" +
        "TS (%TSpr%) = %TS%, KS (%KSPr%) = %KS%, CS (%KSPr%) = %CS%\n" +
        "Span A (%KSPr%) = %SSA%, Span B (%SSBPr%) = %SSB%",
        IsOverlay = true,
        Description = "Overview\n" +
                    "\n" +
                    "This trading system uses the Ichimoku Kinko Huo indicator to generate signals for potential trading opportunities.\n" +
                    "\n" +
                    "The signals are generated using the following logic:\n" +
                    "\n" +
                    "Long Entry = Ichimoku “Strong” buy signal (i.e. Tenkan-Sen crosses above Kijun-Sen while both are above the Kumo)\n" +
                    "\n" +
                    "Long Exit = Close price crosses down into the Kumo\n" +
                    "\n" +
                    "Short Entry = Ichimoku “Strong“ sell signal (i.e. Tenkan-Sen crosses below Kijun-Sen while both are below the Kumo)\n" +
                    "\n" +
                    "Short Exit = Close price crosses up into the Kumo\n" +
                    "\n" +
                    "Note: This trading system’s “Provide Supplemental Weak/Medium Alert Signals“ setting lets you choose to show/hide " +
                    "additional Ichimoku Kinko Huo’s “Weak“ and “Medium“ strength buy and sell signals. These supplemental signals " +
                    "generate alerts only; they are not considered for automated trading while the system is running in Auto-Trade Mode.\n")]
    public class IchimokuKinkoHuoStrongSignalsSystem : TradableTradingSystem, INotAlwaysInTheMarket
    {
        // Created in OnInitialize, and every output property reads through it, so none of the
        // outputs can be read before initialization.
        private IchimokuKinkoHuoIndicator _indicator;
        // Close-price series, used for the exit crosses and for the NaN guard on the trade
        // signals.
        private IDataSeries C;
        // Set by All.SignalFlag at the end of each OnCalculate call and read by the next call, so
        // while a bar's signals are computed it still holds the state left by the previous call.
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        // The three period settings are copied unchanged into the indicator in OnInitialize, so
        // the indicator sees exactly these ranges.
        [Parameter("Ichimoku's Tenkan-Sen", ParameterType.Integer, DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
        public int TSpr { get; set; }
        [Parameter("Ichimoku's Kijun-Sen", ParameterType.Integer, DefaultValue = 26, MinValue = 0, MaxValue = 9999)]
        public int KSPr { get; set; }
        [Parameter("Ichimoku's Senkou Span B", ParameterType.Integer, DefaultValue = 52, MinValue = 1, MaxValue = 999)]
        public int SSBPr { get; set; }
        // Gates only the four weak and medium series: when No, they are false on every bar, and
        // the strong entry and exit logic is unaffected either way.
        [Parameter("Provide Ichimoku Weak / Medium Signals?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo SDS { get; set; }

        // Pass-through outputs with no storage of their own: each returns the matching series of
        // _indicator.
        [Output("Ichimoku (Kumo Up)", Color = OutputColor.LightBlue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries KumoUp => _indicator.KumoUp;

        [Output("Ichimoku (Kumo_Up)", Color = OutputColor.LightBlue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Kumo_Up => _indicator.Kumo_Up;

        [Output("Ichimoku (Kumo Down)", Color = OutputColor.Pink, Style = LineStyle.Solid)]
        public IIndicatorDataSeries KumoDown => _indicator.KumoDown;

        [Output("Ichimoku (Kumo_Down)", Color = OutputColor.Pink, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Kumo_Down => _indicator.Kumo_Down;

        [Output("Ichimoku (Senkou Span A)", Color = OutputColor.DarkBlue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries SSA => _indicator.SSA;

        [Output("Ichimoku (Senkou Span B)", Color = OutputColor.Black, Style = LineStyle.Solid)]
        public IIndicatorDataSeries SSB => _indicator.SSB;

        [Output("Ichimoku (Tenkan-sen)", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries TS => _indicator.TS;

        [Output("Ichimoku (Kijun-Sen)", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries KS => _indicator.KS;

        [Output("Ichimoku (Chikou Span)", Color = OutputColor.Teal, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries CS => _indicator.CS;

        // The four entry and exit triggers below are written twice per bar, first from the state
        // logic and then masked to false when the close is NaN.
        [Alert("Long entry signal detected! Ichimoku Buy Signal: Strong", "others")]
        [Trigger("Long Entry Signal")]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Alert("Long exit signal detected! Close price crossed down into the Kumo.", "others")]
        [Trigger("Long Exit Signal")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Alert("Short entry signal detected! Ichimoku Sell Signal: Strong", "others")]
        [Trigger("Short Entry Signal")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Alert("Short exit signal detected! Close price crossed up into the Kumo.", "others")]
        [Trigger("Short Exit Signal")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        // These four supplemental triggers feed nothing else in OnCalculate, so they never reach
        // OpenBuy, CloseBuy, OpenSell or CloseSell.
        [Alert("Ichimoku Buy Signal: Medium", "others")]
        [Trigger("Ichomoku (Medium Buy Signal)")]
        public ITriggerDataSeries BuySignal_Medium { get; set; }

        [Alert("Ichimoku Buy Signal: Weak", "others")]
        [Trigger("Ichomoku (Weak Buy Signal)")]
        public ITriggerDataSeries BuySignal_Weak { get; set; }

        [Alert("Ichimoku Sell Signal: Medium", "others")]
        [Trigger("Ichimoku (Medium Sell Signal)")]
        public ITriggerDataSeries SellSignal_Medium { get; set; }

        [Alert("Ichimoku Sell Signal: Weak", "others")]
        [Trigger("Ichimoku (Weak Sell Signal)")]
        public ITriggerDataSeries SellSignal_Weak { get; set; }

        // Per-bar upper and lower cloud edges, filled at the start of OnCalculate so that the exit
        // crosses can compare them with the close.
        public IIndicatorDataSeries MaxSsaSsb { get; set; }
        public IIndicatorDataSeries MinSsaSsb { get; set; }

        protected override void OnInitialize()
        {
            // The base initialization runs before the series and indicator are created here.
            base.OnInitialize();

            C = this.CreateSeries(DataSeriesType.Close);
            _indicator = CreateIndicator<IchimokuKinkoHuoIndicator>(p =>
            {
                p.TSpr = this.TSpr;
                p.KSPr = this.KSPr;
                p.SSBPr = this.SSBPr;
            });
        }

        protected override void OnCalculate(int index)
        {
            // With Span A 1.10 and Span B 1.05, the top edge is 1.10 and the bottom edge is 1.05,
            // whichever span happens to be higher.
            MaxSsaSsb[index] = Math.Max(SSA[index], SSB[index]);
            MinSsaSsb[index] = Math.Min(SSA[index], SSB[index]);

            // Medium buy requires a TS-over-KS cross where TS at index + 1 is under the cloud top
            // and KS at index + 1 is over the cloud bottom. The line values come from index + 1,
            // while the cloud edges come from index.
            BuySignal_Medium[index] = SDS == YesNo.Yes && All.Cross(TS, KS, index) && TS[index + 1].Less(Math.Max(SSA[index], SSB[index])).ToBool() && KS[index + 1].Greater(Math.Min(SSA[index], SSB[index])).ToBool();
            // Weak buy: the same cross, with both lines at index + 1 under the cloud bottom.
            BuySignal_Weak[index] = SDS == YesNo.Yes && All.Cross(TS, KS, index) && TS[index + 1].Less(Math.Min(SSA[index], SSB[index])).ToBool() && KS[index + 1].Less(Math.Min(SSA[index], SSB[index])).ToBool();
            SellSignal_Medium[index] = SDS == YesNo.Yes && All.Cross(KS, TS, index) && TS[index + 1].Less(Math.Max(SSA[index], SSB[index])).ToBool() && KS[index + 1].Greater(Math.Min(SSA[index], SSB[index])).ToBool();
            // Weak sell: the KS-over-TS cross, with both lines at index + 1 over the cloud top.
            SellSignal_Weak[index] = SDS == YesNo.Yes && All.Cross(KS, TS, index) && TS[index + 1].Greater(Math.Max(SSA[index], SSB[index])).ToBool() && KS[index + 1].Greater(Math.Max(SSA[index], SSB[index])).ToBool();

            // Strong long requires both lines above the cloud top. With a top of 1.10, TS of 1.12
            // and KS of 1.11, the condition holds if the cross also occurs. With KS at 1.09
            // instead, it fails.
            bool LongCondition_A = All.Cross(TS, KS, index) && TS[index + 1].Greater(Math.Max(SSA[index], SSB[index])).ToBool() && KS[index + 1].Greater(Math.Max(SSA[index], SSB[index])).ToBool();
            // Strong short mirrors the long case: the KS-over-TS cross, with both lines under the
            // cloud bottom.
            bool ShortCondition_A = All.Cross(KS, TS, index) && TS[index + 1].Less(Math.Min(SSA[index], SSB[index])).ToBool() && KS[index + 1].Less(Math.Min(SSA[index], SSB[index])).ToBool();
            
            bool LongEntry_trigger = LongCondition_A;
            // The argument order sets the cross direction. Here the cloud top comes first and the
            // close second, while the short exit puts the close first and the cloud bottom second.
            bool LongExit_trigger = All.Cross(MaxSsaSsb, C, index);
            bool ShortEntry_trigger = ShortCondition_A;
            bool ShortExit_trigger = All.Cross(C, MinSsaSsb, index);

            // A long entry is allowed when no trade is open, or as a reversal when no long is open
            // and a short exit fires on the same bar. For example, with ShortTradeAlert true and
            // both ShortExit_trigger and LongEntry_trigger true, the bar marks both a short exit
            // and a long entry.
            LongEntrySignal[index] = (!LongTradeAlert && !ShortTradeAlert && LongEntry_trigger) || (!LongTradeAlert && ShortExit_trigger && LongEntry_trigger);
            // An exit can only fire while the matching state flag from the previous call is set.
            LongExitSignal[index] = LongTradeAlert && LongExit_trigger;
            ShortEntrySignal[index] = (!ShortTradeAlert && !LongTradeAlert && ShortEntry_trigger) || (!ShortTradeAlert && LongExit_trigger && ShortEntry_trigger);
            ShortExitSignal[index] = ShortTradeAlert && ShortExit_trigger;
            // Updated after this bar's signals are written, so the new state takes effect from the
            // next call. The flags are computed from the signals before the NaN mask below is
            // applied.
            LongTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // Clears the trade signals on bars whose close is NaN. The state flags above were
            // already computed from the unmasked values.
            LongEntrySignal[index] = !double.IsNaN(C[index]) && LongEntrySignal[index];
            LongExitSignal[index] = !double.IsNaN(C[index]) && LongExitSignal[index];
            ShortEntrySignal[index] = !double.IsNaN(C[index]) && ShortEntrySignal[index];
            ShortExitSignal[index] = !double.IsNaN(C[index]) && ShortExitSignal[index];

            // Opening needs zero open buy positions and closing needs at least one, so the order
            // flags also depend on the live position count and not only on the signal state.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
