/*
 * Computes two moving averages itself and signals when the fast one crosses the slow one. Each
 * average takes a chosen price series, a bar shift, an average type and a vertical offset.
 * OnInitialize only creates the fast, slow and close price series. OnCalculate fills FastBars and
 * SlowBars at index, averages them with All.Mov, applies the offset, and only then evaluates
 * crosses and trend flags, because each step reads values the step before wrote at the same index.
 * Signals are left unwritten on bars whose close is NaN.
 */
using System;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem(DisplayName = "Moving Averages Cross System", ID = "{63928517-0860-4164-9CF2-F6D909F81529}", IsOverlay = true,
        Format = @"Moving Averages Cross System
Fast MA (%FastPriceType%,%FastPeriod%,%FastMAType%,%FastVShiftMethod%,%FastVShiftPercent%,%FastVShiftPips%,%FastHShift%) = %FastMA%
Slow MA (%SlowPriceType%,%SlowPeriod%,%SlowMAType%,%SlowVShiftMethod%,%SlowVShiftPercent%,%SlowVShiftPips%,%SlowHShift%) = %SlowMA%",

        Description =
            @"
Overview

This trading system uses fast and slow Moving Averages to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast MA crosses above Slow MA

Long Exit = Fast MA crosses below Slow MA

Short Entry = Fast MA crosses below Slow MA

Short Exit = Fast MA crosses above Slow MA
		
")]
    public class MovingAveragesCrossSystem : ExtendedTradingSystem
    {
        #region Parameters

        [Parameter("Fast MA Periods", ParameterType = ParameterType.Integer, DefaultValue = 21, MinValue = 1)]
        public int FastPeriod { get; set; }

        [Parameter("Fast MA Price", ParameterType = ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }

        [Parameter("Fast MA Type", ParameterType = ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FastMAType { get; set; }

        [Parameter("Fast MA Vertical Shift Method", ParameterType = ParameterType.Enumeration, DefaultValue = VShiftMethod.Percent)]
        public VShiftMethod FastVShiftMethod { get; set; }

        [Parameter("Fast MA Vertical Shift (in Pips)", ParameterType = ParameterType.Double, DefaultValue = 0, MinValue = -9999, MaxValue = 9999)]
        public double FastVShiftPips { get; set; }

        [Parameter("Fast MA Vertical Shift (by %)", ParameterType = ParameterType.Double, DefaultValue = 0, MinValue = -9999, MaxValue = 9999)]
        public double FastVShiftPercent { get; set; }

        [Parameter("Fast MA Horizontal Shift (# of Bars)", ParameterType = ParameterType.BarsForward, DefaultValue = 0, MinValue = 0, MaxValue = 9999)]
        public int FastHShift { get; set; }

        [Parameter("Slow MA Periods", ParameterType = ParameterType.Integer, DefaultValue = 34, MinValue = 1)]
        public int SlowPeriod { get; set; }

        [Parameter("Slow MA Price", ParameterType = ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }

        [Parameter("Slow MA Type", ParameterType = ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SlowMAType { get; set; }

        [Parameter("Slow MA Vertical Shift Method", ParameterType = ParameterType.Enumeration, DefaultValue = VShiftMethod.Percent)]
        public VShiftMethod SlowVShiftMethod { get; set; }

        [Parameter("Slow MA Vertical Shift (in Pips)", ParameterType = ParameterType.Double, DefaultValue = 0, MinValue = -9999, MaxValue = 9999)]
        public double SlowVShiftPips { get; set; }

        [Parameter("Slow MA Vertical Shift (by %)", ParameterType = ParameterType.Double, DefaultValue = 0, MinValue = -9999, MaxValue = 9999)]
        public double SlowVShiftPercent { get; set; }

        [Parameter("Slow MA Horizontal Shift (# of Bars)", ParameterType = ParameterType.BarsForward, DefaultValue = 0, MinValue = 0, MaxValue = 9999)]
        public int SlowHShift { get; set; }



        #endregion

        #region Outputs

        /// <summary>
        /// Written directly by OnCalculate as the shifted and offset average, rather than taken
        /// from an indicator object.
        /// </summary>
        [Output("Fast MA", Style = LineStyle.Solid, Thickness = 2, Color = SolnoTix.Algo.Enums.OutputColor.Blue)]
        public IIndicatorDataSeries FastMA { get; set; }

        [Output("Slow Up", Style = LineStyle.Solid, Thickness = 2, Color = SolnoTix.Algo.Enums.OutputColor.Red)]
        public IIndicatorDataSeries SlowMA { get; set; }

     

        #endregion

        #region Trends

        [Trend(SolnoTix.Algo.Enums.Symbol.ArrowUp, OutputColor.Blue)]
        [Trigger(Name = "MA Long Trend")]
        public ITriggerDataSeries MaLongTrend { get; set; }


        [Trend(SolnoTix.Algo.Enums.Symbol.ArrowDown, OutputColor.Red)]
        [Trigger(Name = "MA Short Trend")]
        public ITriggerDataSeries MaShortTrend { get; set; }

        #endregion


        /// <summary>
        /// Staging series that hold the shifted price each average is taken over. All.Mov reads
        /// them, so they must be filled at index before the average is computed.
        /// </summary>
        public IIndicatorDataSeries FastBars { get; set; }

        public IIndicatorDataSeries SlowBars { get; set; }




        protected override void OnInitialize()
        {
            base.OnInitialize();

            _slowPrice = CreateSeries(SlowPriceType);
            _fastPrice = CreateSeries(FastPriceType);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            #region MA(Fast)

            // With FastHShift = 3, the value stored at FastBars[10] is _fastPrice[13]. A shift of
            // 0 uses the price at index itself.
            FastBars[index] = _fastPrice[index + FastHShift];

            // All.Mov receives the staging series, not the raw price, so the horizontal shift
            // carries into the average.
            double ma = All.Mov(index, FastBars, FastPeriod, FastMAType);

            // Percent mode scales with the average: ma 1.2000 with 0.5 gives 1.2000 + 0.006 =
            // 1.2060. Pips mode adds FastVShiftPips times All.SymbolPoint() whatever the average
            // is. Both expressions are evaluated before If picks one.
            FastMA[index] = ma + (If(FastVShiftMethod == VShiftMethod.Percent, ma * FastVShiftPercent / 100, FastVShiftPips * All.SymbolPoint()));

            #endregion

            #region MA(Slow)

            // Same shift rule as the fast side, using SlowHShift: a shift of 2 stores
            // _slowPrice[index + 2] at index.
            SlowBars[index] = _slowPrice[index + SlowHShift];

            double ma2 = All.Mov(index, SlowBars, SlowPeriod, SlowMAType);

            // Same offset rule as the fast side. A SlowVShiftPercent of -1 on an average of 50.0
            // gives 50.0 - 0.5 = 49.5.
            SlowMA[index] = ma2 + (If(SlowVShiftMethod == VShiftMethod.Percent, ma2 * SlowVShiftPercent / 100, SlowVShiftPips * All.SymbolPoint()));

            #endregion

            #region Logic

            // When the close is NaN, neither signal is assigned at this index, so each keeps
            // whatever value it already held. The trend flags below are still set.
            if (!double.IsNaN(_c[index]))
            {
                LongSignal[index] = All.Cross(FastMA, SlowMA, index);
                ShortSignal[index] = All.Cross(SlowMA, FastMA, index);
            }

            // Equal averages, or a NaN in either one, leave both trend flags false.
            MaLongTrend[index] = FastMA[index] > SlowMA[index];

            MaShortTrend[index] = FastMA[index] < SlowMA[index];
            #endregion

            // Called only after the signals and trends for this index are set.
            SetBuySellTriggers(index);
        }

        private IDataSeries _slowPrice;
        private IDataSeries _fastPrice;
        private IDataSeries _c;
    }
}
