/*
 * Shared breakout logic for Keltner-style systems: subclasses provide the upper and lower band
 * series, and this class does the per-bar work. Each bar it detects Close crossing out of the
 * bands and optionally waits for price confirmation. It then filters the result by signal method
 * and hands the signals to SetBuySellTriggers. With confirmation on, the breakout bar's High or
 * Low becomes a temporary level that Close must cross within two bars; otherwise the raw breakout
 * is the setup. Subclasses must call base.OnInitialize so the High, Close and Low series exist
 * alongside their own indicator.
 */
using SolnoTix;
using SolnoTix.Algo;

using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;


namespace SolnoTix.Algo.TradingSystems
{
    public abstract class KeltnerBreakoutSystemBase : ExtendedTradingSystem
    {

        #region Parameters

        /// <summary>
        /// Yes switches both sides from raw breakouts to confirmed breakouts and turns on the PCL
        /// point lines.
        /// </summary>
        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo PriceConfirmation { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        #endregion

        /// <summary>
        /// Created in OnInitialize: _h and _l supply the confirmation levels, and _c is the price
        /// that must cross the bands and those levels.
        /// </summary>
        IDataSeries _c, _h, _l;

        #region Outputs
        /// <summary>
        /// Implemented by subclasses from their indicator; OnCalculate reads both on every bar, so
        /// they must be valid by then.
        /// </summary>
        public abstract IIndicatorDataSeries UpperKB { get; }
        public abstract IIndicatorDataSeries LowerKB { get; }

        /// <summary>
        /// NaN outside the confirmation window or when confirmation is off, so the points line
        /// shows only while a long confirmation is pending.
        /// </summary>
        [Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Color = OutputColor.Pink, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        #endregion

        #region Triggers

        [Trigger("Long Signal")]
        [Alert("Long signal detected!", "others")]
        [Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
        public override ITriggerDataSeries LongSignal
        {
            get;
            set;
        }

        [Trigger("Short Signal")]
        [Alert("Short signal detected!", "others")]
        [Graphics(Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above)]
        public override ITriggerDataSeries ShortSignal
        {
            get; set;
        }

        /// <summary>
        /// Raw breakout bars, kept as series so BarsSince and ValueWhen can look back to them.
        /// </summary>
        public ITriggerDataSeries LongEntryCond1 { get; set; }

        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        /// <summary>
        /// Breakout after optional confirmation, before the signal method filter.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // set data series

            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
        }

        /// <summary>
        /// The long and short sides use mirrored logic. Both setups are set before either signal
        /// because the filtered mode compares each one against the other.
        /// </summary>
        protected override void OnCalculate(int index)
        {

            // LONG

            // Long Entry Price Condition

            LongEntryCond1[index] = All.Cross(_c, UpperKB, index);

            // Long Entry PCL

            bool LongPPE = All.BarsSince(LongEntryCond1, index) <= 2;          // price waits for 2 bars

            // LongPPE holds on the breakout bar and the two bars after it. Example: Close crosses
            // UpperKB at bar t, whose High is 105. On t, t+1 and t+2 this series takes the
            // breakout bar's High of 105 via ValueWhen, and from t+3 it is NaN again.
            LongEntryCond3_PCL[index] = If(LongPPE && PriceConfirmation == YesNo.Yes,
                All.ValueWhen(_h, index, 1, i => LongEntryCond1[i]), double.NaN);

            // With the example level of 105, a close of 104 at t+1 followed by 106 at t+2 crosses
            // it and yields a confirmed setup at t+2. A first close above 105 at t+3 is rejected
            // because LongPPE is false there.
            bool LongPCL = All.Cross(_c, LongEntryCond3_PCL, index);

            // Long Entry Trigger

            LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], LongPPE == false ?
                false : LongPCL);

            // SHORT

            // Short Price Condition

            ShortEntryCond1[index] = All.Cross(LowerKB, _c, index);

            // Short Entry PCL

            bool ShortPPE = All.BarsSince(ShortEntryCond1, index) <= 2;       // price waits for 2 bars

            // Mirrors the long case with the breakout bar's Low, which Close must fall below
            // within the same two-bar window.
            ShortEntryCond3_PCL[index] = If(ShortPPE && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1,
                i => ShortEntryCond1[i]), double.NaN);

            bool ShortPCL = All.Cross(ShortEntryCond3_PCL, _c, index);

            // Short Entry Trigger

            ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], ShortPPE == false ?
                false : ShortPCL);

            // Set Long Entry Signal

            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index],
                All.SignalRemove(LongSetup, ShortSetup, index));


            // Set Short Entry Signal

            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index],
                All.SignalRemove(ShortSetup, LongSetup, index));

            // Runs after both signals for this bar are written.
            SetBuySellTriggers(index);

        }

        #endregion
    }

}
