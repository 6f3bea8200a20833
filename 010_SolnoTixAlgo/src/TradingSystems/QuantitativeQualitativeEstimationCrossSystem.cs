/*
 * Computes a QQE indicator from the parameters and, on each bar, turns crosses among its smoothed
 * RSI line and its fast and slow ATR trailing levels into long and short entry and exit signals,
 * six supplemental cross alerts, and buy and sell order requests. Each of the four condition
 * parameters only picks which pair of lines is tested; the signal it belongs to decides whether an
 * up-cross or a down-cross counts. Two boolean fields carry trade state from one OnCalculate call
 * to the next, so each bar's entry and exit gating depends on the signals of earlier calls. Order
 * requests are further gated by the open position counts that Trading reports.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Quantitative Qualitative Estimation (QQE) Cross System", "{45BFFB97-6DB6-42ED-A75E-4D8751FD1090}", IsOverlay = false,
        Description = @"
Overview

This trading system uses the Quantitative Qualitative Estimation (QQE) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Your choice of: QQE crosses above FastAtrTL OR QQE crosses above SlowAtrTL OR FastAtrTL crosses above SlowAtrTL

Long Exit = Your choice of: QQE crosses below FastAtrTL OR QQE crosses below SlowAtrTL OR FastAtrTL crosses below SlowAtrTL

Short Entry = Your choice of: QQE crosses below FastAtrTL OR QQE crosses below SlowAtrTL OR FastAtrTL crosses below SlowAtrTL

Short Exit = Your choice of: QQE crosses above FastAtrTL OR QQE crosses above SlowAtrTL OR FastAtrTL crosses above SlowAtrTL

Note: This trading system`s ""Provide Supplemental Alert Signals?"" setting lets you choose to show/hide additional potential entry signals. These supplemental entry signals generate alerts only; they are not considered for automated trading while the system is running in Auto-Trade Mode.

",
        Format = @"Quantitative Qualitative Estimation (QQE) Cross System
QQE (%rsiprice%,%rsiperiods%,%SF%,%ST%) = %SmRSIndex%
Fast ATR TL (%atrperiods%,%atrsmperiods%,%fastatrmult%) = %FastAtrRsiTL%
Slow ATR TL (%atrperiods%,%atrsmperiods%,%slowatrmult%) = %SlowAtrRsiTL%")]
    public class QuantitativeQualitativeEstimationCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        #region Parameters

        // This and the seven indicator parameters below are copied into the QQE indicator by the
        // initializer passed to CreateIndicator in OnInitialize. OnCalculate reads none of them.
        [Parameter("QQE RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType RsiPrice { get; set; }

        [Parameter("QQE RSI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int RsiPeriods { get; set; }

        [Parameter("QQE RSI Smoothing Periods", ParameterType.Integer, DefaultValue = 2)]
        public int Sf { get; set; }

        [Parameter("QQE RSI Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType St { get; set; }

        [Parameter("QQE ATR Periods", ParameterType.Integer, DefaultValue = 14)]
        public int AtrPeriods { get; set; }

        [Parameter("QQE Wilders ATR Smoothing Periods", ParameterType.Integer, DefaultValue = 14)]
        public int AtrsmPeriods { get; set; }

        // The two multipliers are the only inputs that differ between the fast and slow trailing
        // levels. Both levels share AtrPeriods and AtrsmPeriods, as the Format text also shows.
        [Parameter("QQE Fast ATR TL Multiplier", ParameterType.Double, DefaultValue = 2.618)]
        public double FastAtrMult { get; set; }

        [Parameter("QQE Slow ATR TL Multiplier", ParameterType.Double, DefaultValue = 4.236)]
        public double SlowAtrMult { get; set; }

        // The same condition enum serves all four choices, but only two of its values are tested
        // by name. QQE_above_FastAtrTL selects the QQE and fast-level pair, and
        // QQE_above_SlowAtrTL selects the QQE and slow-level pair. Any other value falls through
        // to the fast-level and slow-level pair. The signal fixes the direction, so the default
        // value on a short entry means QQE crossing below the fast level.
        [Parameter("Choose Long Entry Condition...", ParameterType.Enumeration, DefaultValue = QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL)]
        public QuantitativeQualitativeEstimationCondition LEntryC { get; set; }

        [Parameter("Choose Long Exit Condition...", ParameterType.Enumeration, DefaultValue = QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL)]
        public QuantitativeQualitativeEstimationCondition LExitC { get; set; }

        [Parameter("Choose Short Entry Condition...", ParameterType.Enumeration, DefaultValue = QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL)]
        public QuantitativeQualitativeEstimationCondition SEntryC { get; set; }

        [Parameter("Choose Short Exit Condition...", ParameterType.Enumeration, DefaultValue = QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL)]
        public QuantitativeQualitativeEstimationCondition SExitC { get; set; }

        // Gates only the six supplemental cross triggers. With No they are all written false,
        // while the trade signals and order requests are unaffected.
        [Parameter("Provide Supplemental Alert Signals?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo SDS { get; set; }

        #endregion

        #region Outputs

        [Output("QQE Smoothed RSI", Color = OutputColor.Blue, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries SmRSIndex
        {
            // The output getters read straight from _indicator, so they work only after
            // OnInitialize has assigned it. Before that, the dereference throws a
            // NullReferenceException.
            get { return _indicator.RsIndex; }
        }

        [Output("QQE Fast ATR TL", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Dash)]
        public IIndicatorDataSeries FastAtrRsiTL
        {
            get { return _indicator.FastAtrRsiTl; }
        }

        [Output("QQE Slow ATR TL", Color = OutputColor.DarkRed, Thickness = 1, Style = LineStyle.Dash)]
        public IIndicatorDataSeries SlowAtrRsiTL
        {
            get { return _indicator.SlowAtrRsiTl; }
        }

        [Output("QQE OB Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries QQEOBLevel { get; private set; }

        [Output("QQE OS Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries QQEOSLevel { get; private set; }

        #region Trade Trigger Outputs

        // Re-declared only to attach the trigger, chart symbol and alert attributes. Storage stays
        // in the base class property.
        [Trigger("Long Signal")]
        [Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
        [Alert("Long signal detected!", "others")]
        public override ITriggerDataSeries LongSignal
        {
            get { return base.LongSignal; }
            set { base.LongSignal = value; }
        }

        [Trigger("Long Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.DarkGreen, SymbolLocation.Above)]
        [Alert("Long exit signal detected!", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Signal")]
        [Graphics(Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above)]
        [Alert("Short signal detected!", "others")]
        public override ITriggerDataSeries ShortSignal
        {
            get { return base.ShortSignal; }
            set { base.ShortSignal = value; }
        }

        [Trigger("Short exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.DarkPink, SymbolLocation.Below)]
        [Alert("Short exit signal detected!", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion

        #region QQE Alert Triggers

        // Six alert-only triggers, one for each direction of each line pair. OnCalculate fills
        // them, but none of them feeds OpenBuy, CloseBuy, OpenSell or CloseSell.
        [Trigger("SmRSIndex_FastAtrRsiTL_UpCross")]
        [Graphics(Symbol.ArrowUp, OutputColor.LightBlue, SymbolLocation.Below, SymbolSize = SymbolSize.Small)]
        [Alert("QQE crossed above Fast ATR Trailing Level!", "ringout")]
        public ITriggerDataSeries SmRSIndex_FastAtrRsiTL_UpCross { get; set; }

        [Trigger("SmRSIndex_SlowAtrRsiTL_UpCross")]
        [Graphics(Symbol.ArrowUp, OutputColor.Blue, SymbolLocation.Below, SymbolSize = SymbolSize.Small)]
        [Alert("QQE crossed above Slow ATR Trailing Level.", "ringout")]
        public ITriggerDataSeries SmRSIndex_SlowAtrRsiTL_UpCross { get; set; }

        [Trigger("FastAtrRsiTL_SlowAtrRsiTL_UpCross")]
        [Graphics(Symbol.ArrowUp, OutputColor.DarkBlue, SymbolLocation.Below, SymbolSize = SymbolSize.Small)]
        [Alert("QQE Fast ATR Trailing Level crossed above QQE Slow ATR Trailing Level.", "ringout")]
        public ITriggerDataSeries FastAtrRsiTL_SlowAtrRsiTL_UpCross { get; set; }

        [Trigger("SmRSIndex_FastAtrRsiTL_DownCross")]
        [Graphics(Symbol.ArrowDown, OutputColor.LightRed, SymbolLocation.Above, SymbolSize = SymbolSize.Small)]
        [Alert("QQE crossed below Fast ATR Trailing Level!", "ringout")]
        public ITriggerDataSeries SmRSIndex_FastAtrRsiTL_DownCross { get; set; }

        [Trigger("SmRSIndex_SlowAtrRsiTL_DownCross")]
        [Graphics(Symbol.ArrowDown, OutputColor.Red, SymbolLocation.Above, SymbolSize = SymbolSize.Small)]
        [Alert("QQE crossed below Slow ATR Trailing Level!", "ringout")]
        public ITriggerDataSeries SmRSIndex_SlowAtrRsiTL_DownCross { get; set; }

        [Trigger("FastAtrRsiTL_SlowAtrRsiTL_DownCross")]
        [Graphics(Symbol.ArrowDown, OutputColor.DarkRed, SymbolLocation.Above, SymbolSize = SymbolSize.Small)]
        [Alert("QQE Fast ATR Trailing Level crossed below QQE Slow ATR Trailng Level!", "ringout")]
        public ITriggerDataSeries FastAtrRsiTL_SlowAtrRsiTL_DownCross { get; set; }

        #endregion

        #endregion

        private QuantitativeQualitativeEstimationIndicator _indicator;
        // Trade-state flags kept between OnCalculate calls. Both start false, so until a signal
        // has been flagged the entry gates reduce to the entry conditions alone. On each bar the
        // signal lines read them first, and only then are they reassigned from All.SignalFlag, so
        // the gates see the value left by the previous call.
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // RsiPrice is passed to the indicator here, so changing it alters both the displayed
            // format text and the calculation.
            _indicator = CreateIndicator<QuantitativeQualitativeEstimationIndicator>(i =>
            {
                i.RsiPrice = RsiPrice;
                i.AtrPeriods = AtrPeriods;
                i.AtrsmPeriods = AtrsmPeriods;
                i.FastAtrMult = FastAtrMult;
                i.RsiPeriods = RsiPeriods;
                i.Sf = Sf;
                i.SlowAtrMult = SlowAtrMult;
                i.St = St;
            });

            QQEOBLevel = CreateConstantSeries(70);
            QQEOSLevel = CreateConstantSeries(30);
        }

        // Runs per bar in a fixed order: choose the four cross conditions, derive the gated
        // signals, update the trade-state flags, write the supplemental alerts, then request
        // orders. Each step reads values written by the one before it, so the flag update has to
        // follow the signal lines, and the alerts and orders have to follow both. With the
        // defaults, long entry is a QQE up-cross through the fast level.
        protected override void OnCalculate(int index)
        {
            // Instead of having a fixed set of conditions for your entries and exits, you can create a highly customized alert system with this additional code.

            bool longentryCondition = LEntryC == QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL ? All.Cross(SmRSIndex, FastAtrRsiTL, index)
                : LEntryC == QuantitativeQualitativeEstimationCondition.QQE_above_SlowAtrTL ? All.Cross(SmRSIndex, SlowAtrRsiTL, index)
                : All.Cross(FastAtrRsiTL, SlowAtrRsiTL, index);

            // Uses the same selector logic with the arguments swapped, which turns each up-cross
            // into a down-cross. For equal selections this expression matches the short entry one,
            // just as the short exit matches the long entry.
            bool longexitCondition = LExitC == QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL ? All.Cross(FastAtrRsiTL, SmRSIndex, index)
                : LExitC == QuantitativeQualitativeEstimationCondition.QQE_above_SlowAtrTL ? All.Cross(SlowAtrRsiTL, SmRSIndex, index)
                : All.Cross(SlowAtrRsiTL, FastAtrRsiTL, index);

            bool shortentryCondition = SEntryC == QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL ? All.Cross(FastAtrRsiTL, SmRSIndex, index)
                : SEntryC == QuantitativeQualitativeEstimationCondition.QQE_above_SlowAtrTL ? All.Cross(SlowAtrRsiTL, SmRSIndex, index)
                : All.Cross(SlowAtrRsiTL, FastAtrRsiTL, index);

            bool shortexitCondition = SExitC == QuantitativeQualitativeEstimationCondition.QQE_above_FastAtrTL ? All.Cross(SmRSIndex, FastAtrRsiTL, index)
                : SExitC == QuantitativeQualitativeEstimationCondition.QQE_above_SlowAtrTL ? All.Cross(SmRSIndex, SlowAtrRsiTL, index)
                : All.Cross(FastAtrRsiTL, SlowAtrRsiTL, index);

			// Since && binds tighter than ||, this reads (no long flag and no short flag and
			// entry) or (no long flag and short exit and entry). Example: a short is flagged, QQE
			// crosses above the fast level, and LEntryC and SExitC are at their default. Then
			// longentryCondition and shortexitCondition are the same true cross, the second clause
			// holds, and a long signal fires on the bar that exits the short.
			LongSignal[index] = ((!LongTradeAlert) && (!ShortTradeAlert) && (longentryCondition) || ((!LongTradeAlert) && (shortexitCondition) && (longentryCondition)));
			// An exit is signalled only while a long is flagged. With LongTradeAlert false the
			// value is false even when the exit cross occurs.
			LongExitSignal[index] = ((!LongTradeAlert) ? false : longexitCondition);
			ShortSignal[index] = ((!ShortTradeAlert) && (!LongTradeAlert) && (shortentryCondition) || ((!ShortTradeAlert) && (longexitCondition) && (shortentryCondition)));
			ShortExitSignal[index] = ((!ShortTradeAlert) ? false : shortexitCondition);
			// SignalFlag receives this bar's entry and exit triggers along with the index. Its
			// result becomes the flag that the next call's gates read.
			LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
			ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Call Analysis Technique Library (ATL) to generate QQE alerts...
            SmRSIndex_FastAtrRsiTL_UpCross[index] = ((SDS == YesNo.Yes) && ((!LongSignal[index]) || (!ShortExitSignal[index])) && (All.Cross(SmRSIndex, FastAtrRsiTL, index)));
            // Each supplemental trigger needs SDS set to Yes and its own raw cross, regardless of
            // the entry and exit selections. The middle term is false only when the bar has both a
            // long signal and a short exit signal (for the down-crosses, a short signal and a long
            // exit signal); in every other case it passes.
            SmRSIndex_SlowAtrRsiTL_UpCross[index] = ((SDS == YesNo.Yes) && ((!LongSignal[index]) || (!ShortExitSignal[index])) && (All.Cross(SmRSIndex, SlowAtrRsiTL, index)));
            FastAtrRsiTL_SlowAtrRsiTL_UpCross[index] = ((SDS == YesNo.Yes) && ((!LongSignal[index]) || (!ShortExitSignal[index])) && (All.Cross(FastAtrRsiTL, SlowAtrRsiTL, index)));
            SmRSIndex_FastAtrRsiTL_DownCross[index] = ((SDS == YesNo.Yes) && ((!ShortSignal[index]) || (!LongExitSignal[index])) && (All.Cross(FastAtrRsiTL, SmRSIndex, index)));
            SmRSIndex_SlowAtrRsiTL_DownCross[index] = ((SDS == YesNo.Yes) && ((!ShortSignal[index]) || (!LongExitSignal[index])) && (All.Cross(SlowAtrRsiTL, SmRSIndex, index)));
            FastAtrRsiTL_SlowAtrRsiTL_DownCross[index] = ((SDS == YesNo.Yes) && ((!ShortSignal[index]) || (!LongExitSignal[index])) && (All.Cross(SlowAtrRsiTL, FastAtrRsiTL, index)));

            // Orders follow the signals but also check the position count. A buy is opened only
            // when no buy position exists and closed only when at least one does, and the sell
            // side works the same way with sell counts.
            OpenBuy[index] = ((Trading.GetBuyPositionCount() == 0) && (LongSignal[index]));
			CloseBuy[index] = ((Trading.GetBuyPositionCount() > 0) && (LongExitSignal[index]));
			OpenSell[index] = ((Trading.GetSellPositionCount() == 0) && (ShortSignal[index]));
			CloseSell[index] = ((Trading.GetSellPositionCount() > 0) && (ShortExitSignal[index]));

        }
    }
}
