/*
 * Computes a MACD-style oscillator from two price series selected by parameters. OnInitialize
 * builds those series once, and OnCalculate then fills three output series for each bar index.
 * Fast is the fast moving average minus the slow one. Signal is a moving average taken over Fast
 * itself, and OsMA is their difference. The base class holds all parameters and the calculation,
 * while the derived class only attaches Output attributes to Fast and Signal.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// The LevelLine attribute puts a dotted black reference line at 0, the level that Fast and
    /// OsMA cross whenever their two averages swap order.
    /// </summary>
    [LevelLine(0, Style = LineStyle.Points, Color = OutputColor.Black)]
    public class MovingAverageConvergenceDivergenceIndicatorBase : Indicator
    {
        /// <summary>
        /// This is the source series for the fast average. It is built in OnInitialize from
        /// FastPriceType, and OnCalculate reads it without checking it, so OnInitialize has to run
        /// first.
        /// </summary>
        private IDataSeries _fastPrice;

        /// <summary>
        /// This is the source series for the slow average, built from SlowPriceType. It is a
        /// separate field, so the two averages can read different prices, for example close for one
        /// and open for the other.
        /// </summary>
        private IDataSeries _slowPrice;

        /// <summary>
        /// Nothing in this code checks that FastPeriod is less than SlowPeriod. If the fast period
        /// is the longer one, Fast simply takes the opposite sign.
        /// </summary>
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

        /// <summary>
        /// Fast, Signal and OsMA are virtual so that a subclass can override them to add Output
        /// attributes. OsMA is not overridden in this document, so it gets no Output attribute
        /// here.
        /// </summary>
        public virtual IIndicatorDataSeries Fast { get; set; }

        public virtual IIndicatorDataSeries Signal { get; set; }
        
        public virtual IIndicatorDataSeries OsMA { get; set; }

        /// <summary>
        /// Both source series are created here and not in OnCalculate, so each one is built only
        /// once and not again for every bar.
        /// </summary>
        protected override void OnInitialize()
        {
            _fastPrice = CreateSeries(FastPriceType);
            _slowPrice = CreateSeries(SlowPriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Fast = fast MA − slow MA. For example, averages of 101.5 and 100.0 give Fast = 1.5.
            Fast[index] = All.Mov(index, _fastPrice, FastPeriod, FastMaType) - All.Mov(index, _slowPrice, SlowPeriod, SlowMaType);
            // Signal averages the Fast series rather than price. Fast[index] is written on the
            // line above, so any read of Fast at this index by this call finds the value just
            // stored. Swapping these two lines would break that.
            Signal[index] = All.Mov(index, Fast, SignalPeriod, SignalMaType);
            // OsMA is the gap between the line and its trigger. With Fast = 1.5 and Signal = 1.2,
            // OsMA = 0.3. A change of sign marks a Fast/Signal crossover.
            OsMA[index] = (Fast[index] - Signal[index]);
        }
    }

    // In the Format string, %Fast% and %Signal% name outputs declared in this class.
    // %FastPeriods%, %SlowPeriods% and %SigPeriods% do not match any property name shown here.
    [Indicator("Moving Average Convergence/Divergence (MACD) - Line", "{477CBDAF-1DDF-4492-B67D-1E2CA010309F}", Description = "\nMoving Average Convergence/Divergence (MACD) - Line\n\nOverview\n\nDeveloped by Gerald Appel, publisher of \"Systems & Forecasts\", the Moving Average Convergence/Divergence (MACD) indicator is one of the simplest, most reliable, and most commonly used indicators available. The MACD is a momentum oscillator with some trend-following characteristics. The most popular construction of the MACD first calculates the difference between two moving averages and plots that as the \"Fast\" line; A second \"Signal\" (trigger) line is then calculated from the resulting \"Fast\" line and plotted in the same frame as the \"Fast\" line. The \"standard\" MACD values for the \"Fast\" line are a 12-period exponential moving average and a 26-period exponential moving average and a 9-period exponential moving average for the \"Signal\" line.\n\nInterpretation\n\nThe MACD is widely used as a trend-following indicator and tends to work most effectively when measuring wide-swinging market movements. There are three basic techniques for using the MACD to generate trading signals.\n\nCrossovers: 1) Fast line/Signal line Crossover: A buy signal occurs when the Fast line crosses above the Signal line and a sell signal occurs when the Fast line crosses below the Signal line. 2) Fast line / Zero-Level Crossover: When the Fast line crosses above zero a buy signal is given. Alternatively, when the Fast line crosses below zero a sell signal is given.\n\nDivergence: Looking for divergences between the MACD and price can prove to be very effective in identifying potential reversal and/or trend continuation points in price movement. There are several types of divergences: \n\nClassic Divergence (aka: Regular Divergence)\n* Bullish Divergence = Lower lows in price and higher lows in the MACD\n* Bearish Divergence = Higher highs in price and lower highs in the MACD\n\nHidden Divergence (aka: Reverse, Continuation, Trend Divergence)\n* Bullish Divergence = Lower lows in MACD and higher lows in price\n* Bearish Divergence = Higher highs in MACD and lower highs in price\n\nOverbought/Oversold Conditions: The MACD can be used to identify potential overbought and oversold conditions in price movements. These conditions are generated by comparing the distance between the shorter moving average and the longer moving average; if the shorter moving average separates dramatically from the longer moving average it may be an indication that price is over-extending and will soon return to more realistic levels.\n\nImplementation\n\nThe price, periods, and MA type for each of the moving averages (including the Signal line) have been parameterized to allow the user full customization of the MACD indicator. The Fast line is plotted as a blue histogram; The Signal line is plotted as a solid red line.\n", Format = "MACD Line (%FastPeriods%,%SlowPeriods%,%SigPeriods%)\nFast = %Fast%\nSignal = %Signal%", IsOverlay = false)]
    public class MovingAverageConvergenceDivergenceLineIndicator : MovingAverageConvergenceDivergenceIndicatorBase
    {
        // This override adds no logic and re-declares Fast only to mark it as an output, drawn as
        // a blue histogram.
        [Output("(Fast Line)", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Histogram)]
        public override IIndicatorDataSeries Fast { get; set; }

        // This re-declares Signal only to mark it as an output, drawn as a solid red line.
        [Output("(Signal Line)", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Solid)]
        public override IIndicatorDataSeries Signal { get; set; }
    }
}
