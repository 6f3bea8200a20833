/*
 * Holds the breakout logic shared by the Keltner breakout systems, which supply only the band
 * series through the abstract UpperKB and LowerKB. Each bar marks a raw breakout of Close through
 * a band. With confirmation on, it then plots the breakout bar's high or low for up to two bars
 * and requires Close to cross that level. The resulting setups go through the same signal-method
 * filter and trigger call as the reversal system.
 */
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo.Interfaces;
using IxneDor.Algo;

namespace SolnoTix.Algo.Data.TradingSystems
{
    public abstract class KeltnerBreakoutSystemBase : ExtendedTradingSystem
    {
        #region Member

        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;

        #endregion

        #region Settings

        /// <summary>
        /// No uses the raw band cross as the setup. Yes requires the later cross of the breakout
        /// bar's high or low.
        /// </summary>
        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo PriceConfirmation { get; set; }
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        #endregion

        #region Outputs

        /// <summary>
        /// This series is NaN except inside the confirmation window, so it plots only while a
        /// confirmation is pending.
        /// </summary>
        [Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.DashDot, Thickness = 2)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }
        [Output("Short Signal PCL", Color = OutputColor.DarkOrange, Style = LineStyle.DashDot, Thickness = 2)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }
 
        #endregion

        #region Triggers

        [Trigger("Long Signal"), Alert("Long signal detected!", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }
        [Trigger("Short Signal"), Alert("Short signal detected!", "others")]
        public override ITriggerDataSeries ShortSignal { get; set; }

        /// <summary>
        /// These record the raw band breakouts. The BarsSince and ValueWhen lookups read them
        /// across bars.
        /// </summary>
        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        #region Initialize

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
        }
        #endregion

        #region Main

        /// <summary>
        /// Derived classes return their indicator's bands here. They create that indicator after
        /// calling base.OnInitialize, so the bands are ready before OnCalculate runs.
        /// </summary>
        abstract public IIndicatorDataSeries UpperKB { get; }
        abstract public IIndicatorDataSeries LowerKB { get; }

        protected override void OnCalculate(int index)
        {
            // This is Close crossing above the upper band.
            LongEntryCond1[index] = All.Cross(_c, UpperKB, index);
            // This is true on the breakout bar and for two bars after it.
            bool c2 = All.BarsSince(LongEntryCond1, index) <= 2;
            // ValueWhen takes the High of the most recent bar where LongEntryCond1 is set. For a
            // breakout bar with a high of 105, the line holds 105 for the window, and a later
            // close crossing up through 105 confirms.
            LongEntryCond3_PCL[index] =  If(c2 && PriceConfirmation == YesNo.Yes,
                All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]),
                double.NaN);
            bool cond3 = All.Cross(_c, LongEntryCond3_PCL, index);
            // With confirmation on, the setup needs both the open window and the cross of the
            // confirmation level.
            LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], c2 && cond3);

            ShortEntryCond1[index] = All.Cross(LowerKB, _c, index);
            bool shortCond2 = All.BarsSince(ShortEntryCond1, index) <= 2;
            ShortEntryCond3_PCL[index] = If(shortCond2 && PriceConfirmation == YesNo.Yes,
                All.ValueWhen(_l, index, 1, i => ShortEntryCond1[i]),
                double.NaN);
            bool shortCond3 = All.Cross(ShortEntryCond3_PCL, _c, index);
            ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], shortCond2 && shortCond3);

            // In AlwaysInTheMarket mode each setup is filtered against the opposite side.
            // Otherwise it passes through unchanged.
            LongSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket, All.SignalRemove(LongSetup, ShortSetup, index), LongSetup[index]);
            ShortSignal[index] = If(SDS == SignalMethod.AlwaysInTheMarket, All.SignalRemove(ShortSetup, LongSetup, index), ShortSetup[index]);

            SetBuySellTriggers(index);

        }
        #endregion
    }
}
