/*
 * Computes Ichimoku cloud signals bar by bar and turns them into trade triggers. OnInitialize
 * builds the close series and an Ichimoku indicator from the three period parameters, and the
 * Output properties expose that indicator's series. OnCalculate first sets optional weak and
 * medium alert triggers. It then sets strong entry and exit triggers that depend on two alert
 * flags kept from the previous call. Those flags are refreshed before bars without a close are
 * masked, and the final triggers reach OpenBuy, CloseBuy, OpenSell and CloseSell only when the
 * matching position count allows it.
 */
namespace SolnoTix.Algo.TradingSystems
{
    using System;

    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Indicators;
    using SolnoTix.Algo.Interfaces;
    using SolnoTix.Algo.Utilities;
    using SolnoTix.Algo.Enums;

    [TradingSystem("Ichimoku Kinko Huo \"Strong Signals\" System",
           "{EA700E71-27DE-4125-BE5C-DA8963CB8135}",
           Format = "Ichimoku Kinko Huo \"Strong Signals\" System\r\n" +
           "TS (%TSpr%) = %TS%, KS (%KSPr%) = %KS%, CS (%KSPr%) = %CS%\r\n" +
           "Span A (%KSPr%) = %SSA%, Span B (%SSBPr%) = %SSB%",
           IsOverlay = true,
              Description =
           "Overview\r\n\r\n" +
           "This trading system uses the Ichimoku Kinko Huo indicator to generate signals for potential" +
           " trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\n" +

           "Long Entry = Ichimoku “Strong” buy signal (i.e. Tenkan-Sen crosses above Kijun-Sen while both are above the Kumo)\r\n\r\n"+ 

           "Long Exit = Close price crosses down into the Kumo\r\n\r\n" +

           "Short Entry = Ichimoku “Strong“ sell signal (i.e. Tenkan-Sen crosses below Kijun-Sen while both are below the Kumo)\r\n\r\n" +

           "Short Exit = Close price crosses up into the Kumo\r\n\r\n" +

           "Note: This trading system’s “Provide Supplemental Weak/Medium Alert Signals“ setting lets you" +
           " choose to show/hide additional Ichimoku Kinko Huo’s “Weak“ and “Medium“ strength buy and sell" +
           " signals. These supplemental signals generate alerts only; they are not considered for " +
           "automated trading while the system is running in Auto-Trade Mode.\r\n"
             )]
    public class IchimokuKinkoHuoStrongSignalsSystem : TradableTradingSystem, INotAlwaysInTheMarket                                                                                       
    { 
        // Carries long-side state between OnCalculate calls. It holds the SignalFlag result for
        // the long entry and exit series at the last computed bar, and it gates both the long exit
        // and the long entry.
        private bool LongTradeAlert;

        // Short-side counterpart of LongTradeAlert. The long entry test also reads it, so an
        // active short flag blocks the first branch of LongEntrySignal.
        private bool ShortTradeAlert;

        // Every Output getter reads through this field, so those getters need OnInitialize to have
        // run first.
        private IchimokuKinkoHuoIndicator _indicator;

        // Close prices, used for the crossings against the cloud edges and to clear entry and exit
        // triggers on bars whose close is NaN.
        private IDataSeries C;

        [Parameter("Ichimoku's Tenkan-Sen", ParameterType.Integer, DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
        public int TSpr { get; set; }

        [Parameter("Ichimoku's Kijun-Sen", ParameterType.Integer, DefaultValue = 26, MinValue = 0, MaxValue = 9999)]
        public int KSPr { get; set; }

        [Parameter("Ichimoku's Senkou Span B", ParameterType.Integer, DefaultValue = 52, MinValue = 1, MaxValue = 999)]
        public int SSBPr { get; set; }                      
    
        // When set to No, all four weak and medium triggers stay false. Either way they never feed
        // the trading outputs.
        [Parameter("Provide Ichimoku Weak / Medium Signals?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo SDS { get; set; }

        [Output("Ichimoku (Kumo Up)", Color = OutputColor.LightBlue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries KumoUp
        {
            get { return _indicator.KumoUp; }
        }

        [Output("Ichimoku (Kumo_Up)", Color = OutputColor.LightBlue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries Kumo_Up
        {
            get { return _indicator.Kumo_Up; }
        }

        [Output("Ichimoku (Kumo Down)", Color = OutputColor.Pink, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries KumoDown
        {
            get { return _indicator.KumoDown; }
        }

        [Output("Ichimoku (Kumo_Down)", Color = OutputColor.Pink, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries Kumo_Down
        {
            get { return _indicator.Kumo_Down; }
        }

        [Output("Ichimoku (Senkou Span A)", Color = OutputColor.DarkBlue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries SSA
        {
            get { return _indicator.SSA; }
        }

        [Output("Ichimoku (Senkou Span B)", Color = OutputColor.Black, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries SSB
        {
            get { return _indicator.SSB; }
        }

        [Output("Ichimoku (Tenkan-sen)", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries TS
        {
            get { return _indicator.TS; }
        }

        [Output("Ichimoku (Kijun-Sen)", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries KS
        {
            get { return _indicator.KS; }
        }

        [Output("Ichimoku (Chikou Span)", Color = OutputColor.Aqua, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries CS
        {
            get { return _indicator.CS; }
        }

        [Trigger("Long Entry Signal")]
        [Alert("Long entry signal detected! Ichimoku Buy Signal: Strong", "others")]
        [Graphics(Enums.Symbol.ArrowUp, OutputColor.DarkBlue, SymbolLocation.Below)]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected! Close price crossed down into the Kumo.", "others")]
        [Graphics(Enums.Symbol.Exit, OutputColor.DarkBlue, SymbolLocation.Above)]
        public ITriggerDataSeries LongExitSignal { get; set; }        

        [Trigger("Short Entry Signal")]
        [Alert("Short entry signal detected! Ichimoku Sell Signal: Strong", "others")]
        [Graphics(Enums.Symbol.ArrowDown, OutputColor.DarkRed, SymbolLocation.Below)]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected! Close price crossed up into the Kumo.", "others")]
        [Graphics(Enums.Symbol.Exit, OutputColor.DarkRed, SymbolLocation.Above)]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        [Trigger("Ichomoku (Medium Buy Signal)")]
        [Alert("Ichimoku Buy Signal: Medium", "others")]
        [Graphics(Enums.Symbol.ArrowUp, OutputColor.Blue, SymbolLocation.Below)]
        public ITriggerDataSeries BuySignal_Medium { get; set; }

        [Trigger("Ichomoku (Weak Buy Signal)")]
        [Alert("Ichimoku Buy Signal: Weak", "others")]
        [Graphics(Enums.Symbol.ArrowUp, OutputColor.LightBlue, SymbolLocation.Below)]
        public ITriggerDataSeries BuySignal_Weak { get; set; }

        [Trigger("Ichimoku (Medium Sell Signal)")]
        [Alert("Ichimoku Sell Signal: Medium", "others")]
        [Graphics(Enums.Symbol.ArrowDown, OutputColor.Red, SymbolLocation.Above)]
        public ITriggerDataSeries SellSignal_Medium { get; set; }

        [Trigger("Ichimoku (Weak Sell Signal)")]
        [Alert("Ichimoku Sell Signal: Weak", "others")]
        [Graphics(Enums.Symbol.ArrowDown, OutputColor.LightRed, SymbolLocation.Above)]
        public ITriggerDataSeries SellSignal_Weak { get; set; }

        // Upper cloud edge, rewritten on each bar from the larger of Senkou Span A and B so the
        // close can be crossed against it.
        public IIndicatorDataSeries MaxSsaSsb { get; set; }

        // Lower cloud edge, taken from the smaller of the two spans.
        public IIndicatorDataSeries MinSsaSsb { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            C = CreateSeries(DataSeriesType.Close);

            // The indicator gets the same three periods the user set, so changing a parameter
            // moves every plotted line and every signal derived from them.
            _indicator =
                this.CreateIndicator<IchimokuKinkoHuoIndicator>(p =>
                {                    
                    p.TSpr = TSpr;
                    p.KSPr = KSPr;
                    p.SSBPr = SSBPr;
                });
        }

        protected override void OnCalculate(int index)
        {
            // Example: SSA 1.20 and SSB 1.15 give an upper edge of 1.20 and a lower edge of 1.15,
            // whichever span is on top.
            MaxSsaSsb[index] = Math.Max(SSA[index], SSB[index]);
            MinSsaSsb[index] = Math.Min(SSA[index], SSB[index]);
            // Alerts combine the TS/KS crossing at this index with where TS and KS stood at index
            // + 1 relative to the cloud edges at index. The buy tests pass TS first to All.Cross
            // and the sell tests pass KS first.
            BuySignal_Medium[index] = (SDS == YesNo.Yes) &&
                                        All.Cross(TS, KS, index) &&
                                        TS[index + 1].Less(Math.Max(SSA[index], SSB[index])).ToBool() &&
                                        KS[index + 1].Greater(Math.Min(SSA[index], SSB[index])).ToBool();
            // Weak buy requires TS and KS at index + 1 both below the lower cloud edge.
            BuySignal_Weak[index] = (SDS == YesNo.Yes) &&
                                        All.Cross(TS, KS, index) &&
                                        TS[index + 1].Less(Math.Min(SSA[index], SSB[index])).ToBool() &&
                                        KS[index + 1].Less(Math.Min(SSA[index], SSB[index])).ToBool();
            SellSignal_Medium[index] = (SDS == YesNo.Yes) &&
                                        All.Cross(KS, TS, index) &&
                                        TS[index + 1].Less(Math.Max(SSA[index], SSB[index])).ToBool() &&
                                        KS[index + 1].Greater(Math.Min(SSA[index], SSB[index])).ToBool();
            // Weak sell requires both lines above the upper cloud edge.
            SellSignal_Weak[index] = (SDS == YesNo.Yes) &&
                                        All.Cross(KS, TS, index) &&
                                        TS[index + 1].Greater(Math.Max(SSA[index], SSB[index])).ToBool() &&
                                        KS[index + 1].Greater(Math.Max(SSA[index], SSB[index])).ToBool();

            // The strong buy ignores SDS. It needs the TS-first crossing with TS and KS at index +
            // 1 both above the upper edge, for example TS 1.25 and KS 1.22 against an edge of
            // 1.20.
            var strongBuySignal = All.Cross(TS, KS, index) &&
                                        TS[index + 1].Greater(Math.Max(SSA[index], SSB[index])).ToBool() &&
                                        KS[index + 1].Greater(Math.Max(SSA[index], SSB[index])).ToBool();
            // Mirror of the strong buy: KS first in the crossing, with both lines below the lower
            // edge.
            var strongSellSignal = All.Cross(KS, TS, index) &&
                                        TS[index + 1].Less(Math.Min(SSA[index], SSB[index])).ToBool() &&
                                        KS[index + 1].Less(Math.Min(SSA[index], SSB[index])).ToBool();
            bool val = strongBuySignal;
            // The upper edge is passed first against the close. This crossing ends an active long
            // alert and is the second route into a short entry.
            bool crossMaxSsaSsb = All.Cross(MaxSsaSsb, C, index);
            bool val2 = strongSellSignal;
            // The close is passed first against the lower edge. This crossing ends an active short
            // alert and is the second route into a long entry.
            bool crossMinSsaSsb = All.Cross(C, MinSsaSsb, index);
            
            // A strong buy becomes a long entry when neither side has an active alert. It also
            // does so when no long alert is active and the close crossed the lower edge on this
            // bar, which allows a long entry while a short alert is still set.
            LongEntrySignal[index] = (!LongTradeAlert && !ShortTradeAlert && val != false) || 
                                     (LongTradeAlert == false && crossMinSsaSsb == true && val == true);
            // Exits fire only while the matching flag is set, so a cloud crossing with no earlier
            // entry produces no exit trigger.
            LongExitSignal[index] = (LongTradeAlert == true ? crossMaxSsaSsb : false);
            ShortEntrySignal[index] = (!ShortTradeAlert && !LongTradeAlert && val2 != false) || 
                                      (ShortTradeAlert == false && crossMaxSsaSsb == true && val2 == true); 
            ShortExitSignal[index] = (ShortTradeAlert == true ? crossMinSsaSsb : false);

            // SignalFlag reads the triggers before the NaN masking below, so the flags follow the
            // unmasked values.
            LongTradeAlert = ((IAnalysisToolsUtility)All).SignalFlag(LongEntrySignal, LongExitSignal, index);
            ShortTradeAlert = ((IAnalysisToolsUtility)All).SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // A NaN close forces all four entry and exit triggers to false for this index.
            LongEntrySignal[index] = !double.IsNaN(C[index]) && LongEntrySignal[index];
            LongExitSignal[index] = !double.IsNaN(C[index]) && LongExitSignal[index];
            ShortEntrySignal[index] = !double.IsNaN(C[index]) && ShortEntrySignal[index];
            ShortExitSignal[index] = !double.IsNaN(C[index]) && ShortExitSignal[index];

            // Entries are requested only when that side has no open position, and exits only when
            // it has at least one. A repeated long entry is therefore ignored while a buy position
            // is open.
            OpenBuy[index] =  Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
