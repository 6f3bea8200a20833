/*
 * Computes a convergence-divergence line and its companions from two price series. Fast is a fast
 * average minus a slow average, Signal averages Fast, and OsMA is the gap between them. Each of
 * the three averages has its own period and type, and the fast and slow averages may read
 * different price types. The three output properties are virtual, so a derived class can override
 * them.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// MACD
    /// </summary>
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    public class MovingAverageConvergenceDivergenceIndicatorBase : Indicator
    {
        /// <summary>
        /// Separate series for the fast and slow averages, created in OnInitialize from
        /// FastPriceType and SlowPriceType.
        /// </summary>
        IDataSeries _fastPrice;
        IDataSeries _slowPrice;

        [Parameter("Fast MA Periods", ParameterType.Integer, DefaultValue = 12, MinValue = 1)]
        public int FastPeriod { get; set; }

        [Parameter("Fast MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }

        [Parameter("Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FastMaType { get; set; }

        [Parameter("Slow MA Periods", ParameterType.Integer, DefaultValue = 26, MinValue = 1)]
        public int SlowPeriod { get; set; }

        [Parameter("Slow MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }

        [Parameter("Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SlowMaType { get; set; }

        [Parameter("Signal MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1)]
        public int SignalPeriod { get; set; }

        [Parameter("Signal MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SignalMaType { get; set; }

        public virtual IIndicatorDataSeries Fast { get; set; }

        public virtual IIndicatorDataSeries Signal { get; set; }

        public virtual IIndicatorDataSeries OsMA { get; set; }

        protected override void OnInitialize()
        {
            _fastPrice = CreateSeries(FastPriceType);
            _slowPrice = CreateSeries(SlowPriceType);
        }

        protected override void OnCalculate(int index)
        {
            Fast[index] = All.Mov(index, _fastPrice, FastPeriod, FastMaType) - All.Mov(index, _slowPrice, SlowPeriod, SlowMaType);
            // Fast[index] must be set on the line above before this average runs over Fast. Worked
            // example: Fast 1.2 and Signal 0.9 give OsMA 0.3.
            Signal[index] = All.Mov(index, Fast, SignalPeriod, SignalMaType);
            OsMA[index] = Fast[index] - Signal[index];
        }
    }
}
