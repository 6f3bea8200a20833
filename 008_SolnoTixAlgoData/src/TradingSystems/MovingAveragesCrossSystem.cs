/*
 * Builds a two moving-average crossover system drawn over the price chart. OnInitialize creates
 * the price series chosen by the parameters. OnCalculate runs once per bar index and does four
 * things in order. It shifts each price series horizontally. It averages the shifted prices. It
 * shifts each average vertically into the FastMA and SlowMA outputs. It then sets the cross
 * signals and trend triggers from those two outputs. SetBuySellTriggers comes last, so it reads
 * the signals written for the same bar.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using System;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(TradingSystemName,
        TradingSystemId,
        Format = TradingSystemFormat,
        IsOverlay = true,
        Description = TradingSystemDescription)]
    public class MovingAveragesCrossSystem : ExtendedTradingSystem
    {
        private const string TradingSystemName = "Moving Averages Cross System";
        private const string TradingSystemId = "{63928517-0860-4164-9CF2-F6D909F81529}";
        private const string TradingSystemFormat = @"Moving Averages Cross System
Fast MA (%FastPriceType%,%FastPeriod%,%FastMAType%,%FastVShiftMethod%,%FastVShiftPercent%,%FastVShiftPips%,%FastHShift%) = %FastMA%
Slow MA (%SlowPriceType%,%SlowPeriod%,%SlowMAType%,%SlowVShiftMethod%,%SlowVShiftPercent%,%SlowVShiftPips%,%SlowHShift%) = %SlowMA%";

        private const string TradingSystemDescription = @"
Overview

This trading system uses fast and slow Moving Averages to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Fast MA crosses above Slow MA

Long Exit = Fast MA crosses below Slow MA

Short Entry = Fast MA crosses below Slow MA

Short Exit = Fast MA crosses above Slow MA
		
";

        /// <summary>
        /// Set once in OnInitialize from the price-type parameters. OnCalculate reads them ahead by
        /// the horizontal shift before averaging.
        /// </summary>
        private IDataSeries _slowPrice;
        private IDataSeries _fastPrice;
        /// <summary>
        /// The close series is not averaged; it only decides whether a bar holds real data and may
        /// write signals.
        /// </summary>
        private IDataSeries _c;

        #region Fast MA Parameters

        [Parameter("Fast MA Periods",
            ParameterType.Integer,
            DefaultValue = 21,
            MinValue = 1)]
        public int FastPeriod { get; set; }

        [Parameter("Fast MA Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }

        [Parameter("Fast MA Type",
            ParameterType.Enumeration,
            DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FastMAType { get; set; }

        [Parameter("Fast MA Vertical Shift Method",
            ParameterType.Enumeration,
            DefaultValue = VShiftMethod.Percent)]
        public VShiftMethod FastVShiftMethod { get; set; }

        [Parameter("Fast MA Vertical Shift (in Pips)",
            ParameterType.Double,
            DefaultValue = 0d,
            MinValue = -9999,
            MaxValue = 9999)]
        public double FastVShiftPips { get; set; }

        [Parameter("Fast MA Vertical Shift (by %)",
            ParameterType.Double,
            DefaultValue = 0d,
            MinValue = -9999,
            MaxValue = 9999)]
        public double FastVShiftPercent { get; set; }

        /// <summary>
        /// Bar offset added to the read index; 0 reads the same bar, so the average is unshifted.
        /// </summary>
        [Parameter("Fast MA Horizontal Shift (# of Bars)",
            ParameterType.Integer,
            DefaultValue = 0,
            MinValue = 0,
            MaxValue = 9999)]
        public int FastHShift { get; set; }

        #endregion Fast MA Parameters

        #region Slow MA Parameters

        [Parameter("Slow MA Periods",
            ParameterType.Integer,
            DefaultValue = 34,
            MinValue = 1)]
        public int SlowPeriod { get; set; }

        [Parameter("Slow MA Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }

        [Parameter("Slow MA Type",
            ParameterType.Enumeration,
            DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SlowMAType { get; set; }

        [Parameter("Slow MA Vertical Shift Method",
            ParameterType.Enumeration,
            DefaultValue = VShiftMethod.Percent)]
        public VShiftMethod SlowVShiftMethod { get; set; }

        [Parameter("Slow MA Vertical Shift (in Pips)",
            ParameterType.Double,
            DefaultValue = 0d,
            MinValue = -9999,
            MaxValue = 9999)]
        public double SlowVShiftPips { get; set; }

        [Parameter("Slow MA Vertical Shift (by %)",
            ParameterType.Double,
            DefaultValue = 0d,
            MinValue = -9999,
            MaxValue = 9999)]
        public double SlowVShiftPercent { get; set; }

        [Parameter("Slow MA Horizontal Shift (# of Bars)",
            ParameterType.Integer,
            DefaultValue = 0,
            MinValue = 0,
            MaxValue = 9999)]
        public int SlowHShift { get; set; }

        #endregion Slow MA Parameters

        #region Outputs

        [Output("Fast MA",
            Style = LineStyle.Solid,
            Thickness = 2,
            Color = OutputColor.Blue)]
        public IIndicatorDataSeries FastMA { get; set; }

        [Output("Slow Up",
            Style = LineStyle.Solid,
            Thickness = 2,
            Color = OutputColor.Red)]
        public IIndicatorDataSeries SlowMA { get; set; }

        #endregion Outputs

        /// <summary>
        /// Unlike LongSignal and ShortSignal, the trend triggers are written on every bar,
        /// including bars whose close is NaN.
        /// </summary>
        [Trigger("MA Long Trend")]
        public ITriggerDataSeries MaLongTrend { get; set; }

        [Trigger("MA Short Trend")]
        public ITriggerDataSeries MaShortTrend { get; set; }

        /// <summary>
        /// Holds the horizontally shifted prices. All.Mov averages this series rather than
        /// _fastPrice, so the shift carries into every value inside the averaging window.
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
            // The read index moves forward by the shift. With index 10 and FastHShift 3, bar 10 of
            // FastBars takes the price from bar 13.
            FastBars[index] = _fastPrice[index + FastHShift];

            var fastPrice = All.Mov(index, FastBars, FastPeriod, FastMAType);
            // Both If arguments are evaluated before the call, but only the branch matching the
            // method is added. With an average of 1.2000 and a 0.5 percent shift, the result is
            // 1.2000 + 0.0060 = 1.2060. In pips mode, 20 pips with a SymbolPoint of 0.0001 adds
            // 0.0020.
            FastMA[index] = fastPrice +
                            If(FastVShiftMethod == VShiftMethod.Percent,
                               fastPrice * FastVShiftPercent / 100,
                               FastVShiftPips * (double)All.SymbolPoint());

            // The slow line repeats the fast line's shift, average and vertical-offset steps,
            // using its own parameters.
            SlowBars[index] = _slowPrice[index + SlowHShift];

            var slowPrice = All.Mov(index, SlowBars, SlowPeriod, SlowMAType);
            SlowMA[index] = slowPrice +
                            If(SlowVShiftMethod == VShiftMethod.Percent,
                               slowPrice * SlowVShiftPercent / 100,
                               SlowVShiftPips * (double)All.SymbolPoint());

            // On a NaN close, both signals keep whatever value they already held at this index
            // instead of being recomputed.
            if (!double.IsNaN(_c[index]))
            {// Only open orders if there is actual data
                // The same All.Cross call with its arguments swapped gives the opposite direction.
                // Fast over slow is the long case and slow over fast is the short case.
                LongSignal[index] = All.Cross(FastMA, SlowMA, index);
                ShortSignal[index] = All.Cross(SlowMA, FastMA, index);
            }

            // Strict comparisons mean that when both averages are equal, both trend triggers are
            // false.
            MaLongTrend[index] = FastMA[index] > SlowMA[index];
            MaShortTrend[index] = FastMA[index] < SlowMA[index];

            SetBuySellTriggers(index);
        }
    }
}
