/*
 * Turns the QQE indicator's smoothed RSI and its fast and slow ATR trailing levels into long and
 * short entry and exit signals, optional supplemental cross alerts and order requests.
 * OnInitialize must run first: it builds the indicator from the parameter values and creates two
 * constant reference series, and every indicator-backed output reads through that indicator.
 * OnCalculate then handles one index at a time. It picks one crossing per user condition and gates
 * entries and exits on two flag fields carried over from the previous call. It then refreshes
 * those flags and derives open and close requests from the current position counts.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;
    using IxneDor.Algo;
    using IxneDor.Algo.Interfaces;

    [TradingSystem("Quantitative Qualitative Estimation (QQE) Cross System", "{45BFFB97-6DB6-42ED-A75E-4D8751FD1090}",
                   Format = "Quantitative Qualitative Estimation (QQE) Cross System\nQQE (%rsiprice%,%rsiperiods%,%SF%,%ST%) = %SmRSIndex%\nFast ATR TL (%atrperiods%,%atrsmperiods%,%fastatrmult%) = %FastAtrRsiTL%\nSlow ATR TL (%atrperiods%,%atrsmperiods%,%slowatrmult%) = %SlowAtrRsiTL%",
                   IsOverlay = false,
                   Description = @"
Overview

This trading system uses the Quantitative Qualitative Estimation (QQE) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Your choice of: QQE crosses above FastAtrTL OR QQE crosses above SlowAtrTL OR FastAtrTL crosses above SlowAtrTL

Long Exit = Your choice of: QQE crosses below FastAtrTL OR QQE crosses below SlowAtrTL OR FastAtrTL crosses below SlowAtrTL

Short Entry = Your choice of: QQE crosses below FastAtrTL OR QQE crosses below SlowAtrTL OR FastAtrTL crosses below SlowAtrTL

Short Exit = Your choice of: QQE crosses above FastAtrTL OR QQE crosses above SlowAtrTL OR FastAtrTL crosses above SlowAtrTL

Note: This trading system`s ""Provide Supplemental Alert Signals?"" setting lets you choose to show/hide additional potential entry signals. These supplemental entry signals generate alerts only; they are not considered for automated trading while the system is running in Auto-Trade Mode.

")]
    public class QuantitativeQualitativeEstimationCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        // Created in OnInitialize; the three indicator-backed output properties dereference it, so
        // reading them before initialization throws a NullReferenceException.
        private QuantitativeQualitativeEstimationIndicator _indicator;
        // Long and short state flags kept between OnCalculate calls. They are read when the four
        // main signals are built and reassigned only after them, so each bar's signals see the
        // flags left by the call before it.
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        #region indicator properties

        // The eight indicator parameters are copied into the indicator inside OnInitialize;
        // OnCalculate reads none of them directly.
        [Parameter("QQE RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType RsiPrice { get; set; }

        [Parameter("QQE RSI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int RsiPeriods { get; set; }

        [Parameter("QQE RSI Smoothing Periods", ParameterType.Integer, DefaultValue = 2)]
        public int Sf { get; set; }

        [Parameter("QQE RSI Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType St { get; set; }

        [Parameter("QQE ATR Periods", ParameterType.Integer, DefaultValue = 14)]
        public int AtrPeriods { get; set; }

        [Parameter("QQE Wilders ATR Smoothing Periods", ParameterType.Integer, DefaultValue = 14)]
        public int AtrsmPeriods { get; set; }

        [Parameter("QQE Fast ATR TL Multiplier", ParameterType.Double, DefaultValue = 2.618)]
        public double FastAtrMult { get; set; }

        [Parameter("QQE Slow ATR TL Multiplier", ParameterType.Double, DefaultValue = 4.236)]
        public double SlowAtrMult { get; set; }

        // These outputs return the indicator's own series objects, so signals are tested against
        // exactly what the indicator computed.
        [Output("QQE Smoothed RSI", Style = LineStyle.Solid, Color = OutputColor.Blue, Thickness = 2)]
        public IIndicatorDataSeries SmRSIndex => _indicator.RsIndex;

        [Output("QQE Fast ATR TL", Style = LineStyle.Points, Color = OutputColor.DarkBlue, Thickness = 1)]
        public IIndicatorDataSeries FastAtrRsiTL => _indicator.FastAtrRsiTl;

        [Output("QQE Slow ATR TL", Style = LineStyle.Points, Color = OutputColor.DarkRed, Thickness = 1)]
        public IIndicatorDataSeries SlowAtrRsiTL => _indicator.SlowAtrRsiTl;

        // Fixed reference lines at 70 and 30, set in OnInitialize; no signal in OnCalculate reads
        // them.
        [Output("QQE OB Level", Style = LineStyle.Points, Color = OutputColor.Red, Thickness = 1)]
        public IDataSeries QQEOBLevel { get; private set; }

        [Output("QQE OS Level", Style = LineStyle.Points, Color = OutputColor.Red, Thickness = 1)]
        public IDataSeries QQEOSLevel { get; private set; }

        #endregion indicator properties

        // Each condition only picks which pair of series is tested, and the role fixes the
        // direction. Long entries and short exits call All.Cross with the pair in one order, while
        // long exits and short entries swap the arguments. Any value other than the two QQE_above_
        // options falls through to the fast-versus-slow level pair, and all four default to the
        // QQE-and-fast-level pair.
        [Parameter("Choose Long Entry Condition...", ParameterType.Enumeration,  DefaultValue = QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL)]
        public QuantitativeQualitativeEstimationCondition LEntryC { get; set; }

        [Parameter("Choose Long Exit Condition...", ParameterType.Enumeration, DefaultValue = QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL)]
        public QuantitativeQualitativeEstimationCondition LExitC { get; set; }

        [Parameter("Choose Short Entry Condition...", ParameterType.Enumeration, DefaultValue = QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL)]
        public QuantitativeQualitativeEstimationCondition SEntryC { get; set; }

        [Parameter("Choose Short Exit Condition...", ParameterType.Enumeration,  DefaultValue = QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL)]
        public QuantitativeQualitativeEstimationCondition SExitC { get; set; }

        // Gates only the six supplemental cross triggers; with No, every one of them is false on
        // every bar.
        [Parameter("Provide Supplemental Alert Signals?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo SDS { get; set; }

        #region triggers

        // Overridden only to attach the trigger and alert attributes; the values are still stored
        // through the base property.
        [Trigger("Long Signal")]
        [Alert("Long signal detected!", "others")]
        public override ITriggerDataSeries LongSignal
        {
            get { return base.LongSignal; }
            set { base.LongSignal = value; }
        }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        // Same pass-through to the base as LongSignal.
        [Trigger("Short Signal")]
        [Alert("Short signal detected!", "others")]
        public override ITriggerDataSeries ShortSignal
        {
            get { return base.ShortSignal; }
            set { base.ShortSignal = value; }
        }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        // The six cross triggers from here on are supplemental alerts; OnCalculate never feeds
        // them into OpenBuy, CloseBuy, OpenSell or CloseSell.
        [Trigger("SmRSIndex_FastAtrRsiTL_UpCross")]
        [Alert("QQE crossed above Fast ATR Trailing Level!", "ringout")]
        public ITriggerDataSeries SmRSIndex_FastAtrRsiTL_UpCross { get; set; }

        [Trigger("SmRSIndex_SlowAtrRsiTL_UpCross")]
        [Alert("QQE crossed above Slow ATR Trailing Level.", "ringout")]
        public ITriggerDataSeries SmRSIndex_SlowAtrRsiTL_UpCross { get; set; }

        [Trigger("FastAtrRsiTL_SlowAtrRsiTL_UpCross")]
        [Alert("QQE Fast ATR Trailing Level crossed above QQE Slow ATR Trailing Level.", "ringout")]
        public ITriggerDataSeries FastAtrRsiTL_SlowAtrRsiTL_UpCross { get; set; }

        [Trigger("SmRSIndex_FastAtrRsiTL_DownCross")]
        [Alert("QQE crossed below Fast ATR Trailing Level!", "ringout")]
        public ITriggerDataSeries SmRSIndex_FastAtrRsiTL_DownCross { get; set; }

        [Trigger("SmRSIndex_SlowAtrRsiTL_DownCross")]
        [Alert("QQE crossed below Slow ATR Trailing Level!", "ringout")]
        public ITriggerDataSeries SmRSIndex_SlowAtrRsiTL_DownCross { get; set; }

        [Trigger("FastAtrRsiTL_SlowAtrRsiTL_DownCross")]
        [Alert("QQE Fast ATR Trailing Level crossed below QQE Slow ATR Trailng Level!", "ringout")]
        public ITriggerDataSeries FastAtrRsiTL_SlowAtrRsiTL_DownCross { get; set; }

        #endregion triggers

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each parameter is assigned one by one, so any indicator setting not listed here
            // keeps whatever value the indicator starts with.
            _indicator = this.CreateIndicator<QuantitativeQualitativeEstimationIndicator>(i =>
            {
                i.RsiPrice = RsiPrice;
                i.AtrPeriods = AtrPeriods;
                i.AtrsmPeriods = AtrsmPeriods;
                i.FastAtrMult = FastAtrMult;
                i.RsiPeriods = RsiPeriods;
                i.Sf = Sf;
                i.SlowAtrMult = SlowAtrMult;
                i.St= St;
            });

            QQEOBLevel = this.CreateConstantSeries(70);
            QQEOSLevel = this.CreateConstantSeries(30);
        }

        protected override void OnCalculate(int index)
        {
            // Long Entries
            var LongEntriesSignal = LEntryC == QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL ? All.Cross(SmRSIndex, FastAtrRsiTL, index)
                              : LEntryC == QuantitativeQualitativeEstimationCondition.QQE_above_SlowAtrTL ? All.Cross(SmRSIndex, SlowAtrRsiTL, index) : All.Cross(FastAtrRsiTL, SlowAtrRsiTL, index); 

            // Long exit reuses the chosen pair with swapped arguments, so the default option tests
            // the QQE crossing below the fast level, as the description states.
            var LongExitsSignal = LExitC == QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL ? All.Cross(FastAtrRsiTL, SmRSIndex, index)
                                : LExitC== QuantitativeQualitativeEstimationCondition.QQE_above_SlowAtrTL ? All.Cross(SlowAtrRsiTL, SmRSIndex, index) : All.Cross(SlowAtrRsiTL, FastAtrRsiTL, index);

            // Short Entries
            var ShortEntriesonSignal = SEntryC == QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL ? All.Cross(FastAtrRsiTL, SmRSIndex, index)
                                : SEntryC == QuantitativeQualitativeEstimationCondition.QQE_above_SlowAtrTL ? All.Cross(SlowAtrRsiTL, SmRSIndex, index) : All.Cross(SlowAtrRsiTL,FastAtrRsiTL, index);

            // Short exit mirrors the long-entry argument order, so it fires on the same upward
            // crossings a long entry would use.
            var ShortExitsSignal = SExitC == QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL ? All.Cross(SmRSIndex, FastAtrRsiTL, index)
                              : SExitC == QuantitativeQualitativeEstimationCondition.QQE_above_SlowAtrTL ? All.Cross(SmRSIndex, SlowAtrRsiTL, index) : All.Cross(FastAtrRsiTL,SlowAtrRsiTL, index);

            // A long signal needs the entry cross and no long flag. With both flags clear the
            // cross alone suffices; while the short flag is set, the short exit cross must also
            // occur on this bar. Example: flags false/false and LongEntriesSignal true give true;
            // ShortTradeAlert true with ShortExitsSignal false gives false even when the entry
            // cross occurs.
            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert && LongEntriesSignal || !LongTradeAlert && ShortExitsSignal && LongEntriesSignal);
            // An exit needs the long flag from the previous call, so a bar that opens a long state
            // (which requires that flag to be clear) cannot also exit it.
            LongExitSignal[index] = LongTradeAlert && LongExitsSignal;

            // Mirror of the long rule: a set long flag blocks a short entry unless the long exit
            // cross happens on the same bar.
            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert && ShortEntriesonSignal || !ShortTradeAlert && LongExitsSignal && ShortEntriesonSignal);
            ShortExitSignal[index] = ShortTradeAlert && ShortExitsSignal;

            // The flags are recomputed from each signal and its exit series only after all four
            // signals are written; moving these lines up would let a bar's own entry decide its
            // exit on that same bar.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
             ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Supplemental triggers come after the main signals because their guards read
            // LongSignal and ShortExitSignal (ShortSignal and LongExitSignal for the down crosses)
            // at this index. Each also needs SDS set to Yes and the same crossing used by the
            // matching condition.
            SmRSIndex_FastAtrRsiTL_UpCross[index] = SDS == YesNo.Yes && (!LongSignal[index] || !ShortExitSignal[index]) && All.Cross(SmRSIndex, FastAtrRsiTL, index);
            SmRSIndex_SlowAtrRsiTL_UpCross[index] = SDS == YesNo.Yes && (!LongSignal[index] || !ShortExitSignal[index]) && All.Cross(SmRSIndex, SlowAtrRsiTL, index);
            FastAtrRsiTL_SlowAtrRsiTL_UpCross[index] = SDS == YesNo.Yes && (!LongSignal[index] || !ShortExitSignal[index]) && All.Cross(FastAtrRsiTL, SlowAtrRsiTL, index);

            SmRSIndex_FastAtrRsiTL_DownCross[index] = SDS == YesNo.Yes && (!ShortSignal[index] || !LongExitSignal[index]) && All.Cross(FastAtrRsiTL, SmRSIndex, index);
            SmRSIndex_SlowAtrRsiTL_DownCross[index] = SDS == YesNo.Yes && (!ShortSignal[index] || !LongExitSignal[index]) && All.Cross(SlowAtrRsiTL, SmRSIndex, index);
            FastAtrRsiTL_SlowAtrRsiTL_DownCross[index] = SDS == YesNo.Yes && (!ShortSignal[index] || !LongExitSignal[index]) && All.Cross(SlowAtrRsiTL, FastAtrRsiTL, index);

            //Automated Features
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            // Like the open request above, closing depends on the buy position count, so a
            // LongExitSignal while no buy position is open produces no close request.
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            // Sell requests follow the same pattern, using the sell position count with
            // ShortSignal and ShortExitSignal.
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
