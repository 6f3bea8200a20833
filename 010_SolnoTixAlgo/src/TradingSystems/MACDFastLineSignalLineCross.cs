/*
 * Defines two MACD trading systems that share a chain of base classes. MACDSystemBase creates the
 * MACD indicator in OnInitialize from its eight parameters and exposes its Fast, Signal and
 * histogram series. MACDTrendSystemBase adds long and short trend triggers. Each concrete system
 * overrides only OnCalculate: it writes LongSignal and ShortSignal from a crossing, sets the trend
 * flags from which side Fast is on, and then calls SetBuySellTriggers. One system crosses Fast
 * with the Signal line and the other crosses Fast with zero.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    /// <summary>
    /// Holds the MACD indicator and its parameters. The outputs read through _indicator, which
    /// stays null until OnInitialize runs, so a subclass that overrides OnInitialize needs to call
    /// this one.
    /// </summary>
    public class MACDSystemBase : ExtendedTradingSystem
    {
        private MovingAverageConvergenceDivergenceIndicator _indicator;

        [Parameter("MACD Fast MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }

        [Parameter("MACD Fast MA Periods", ParameterType.Integer, DefaultValue = 12, MinValue = 1)]
        public int FastPeriod { get; set; }

        [Parameter("MACD Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FastMaType { get; set; }

        [Parameter("MACD Slow MA Periods", ParameterType.Integer, DefaultValue = 26, MinValue = 1)]
        public int SlowPeriod { get; set; }

        [Parameter("MACD Slow MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }

        [Parameter("MACD Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SlowMaType { get; set; }

        [Parameter("MACD Signal MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1)]
        public int SignalPeriod { get; set; }

        [Parameter("MACD Signal MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SignalMaType { get; set; }

        /// <summary>
        /// Virtual members that, as written, read straight from the indicator's own series.
        /// </summary>
        [Output("MACD Fast Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public virtual IIndicatorDataSeries Fast { get { return _indicator.Fast; } }

        [Output("MACD Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public virtual IIndicatorDataSeries Signal { get { return _indicator.Signal; } }

        [Output("MACD Histogram", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Aqua)]
        public virtual IIndicatorDataSeries OsMA { get { return _indicator.OsMA; } }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // All eight parameter values are read at this point and copied into the indicator.
            _indicator = CreateIndicator<MovingAverageConvergenceDivergenceIndicator>(i =>
            {
                i.SignalMaType = SignalMaType;
                i.FastMaType = FastMaType;
                i.FastPeriod = FastPeriod;
                i.FastPriceType = FastPriceType;
                i.SignalPeriod = SignalPeriod;
                i.SlowMaType = SlowMaType;
                i.SlowPeriod = SlowPeriod;
                i.SlowPriceType = SlowPriceType;
            });
        }
    }

    /// <summary>
    /// Adds two trend triggers that subclasses set on every bar. The attributes mark them with blue
    /// up arrows and red down arrows.
    /// </summary>
    public class MACDTrendSystemBase : MACDSystemBase
    {
        [Trigger("MACD Long Trend")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue)]
        public ITriggerDataSeries MacdLongTrend { get; set; }

        [Trend(Symbol.ArrowDown, OutputColor.Red)]
        [Trigger("MACD Short Trend")]
        public ITriggerDataSeries MacdShortTrend { get; set; }
    }

    /// <summary>
    /// Enters on crossings of the Fast line with the Signal line. The LevelLine attribute adds a
    /// dashed zero line.
    /// </summary>
    [TradingSystem(
        "MACD Fast Line / Signal Line Cross System",
        "{425B8D1E-963C-4BA0-8D1A-DEF8660F1213}",
        Format = "MACD Fast Line / Signal Line Cross System\r\n" +
                 "Fast = %Fast%, Signal = %Signal%, Histogram = %OsMA%",
        IsOverlay = false,
        Description = "\r\nOverview\r\n\r\n"+
                      "This trading system uses the Moving Average Convergence Divergence (MACD) indicator to generate trading signals.\r\n\r\n" +
                      "Long Entry = MACD Fast Line crosses above MACD Signal Line\r\n\r\n" +
                      "Long Exit = MACD Fast Line crosses below MACD Signal Line\r\n\r\n" +
                      "Short Entry = MACD Fast Line crosses below MACD Signal Line\r\n\r\n" +
                      "Short Exit = MACD Fast Line crosses above MACD Signal Line\r\n"
    )]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class MACDFastLineSignalLineCrossSystem : MACDTrendSystemBase
    {
        protected override void OnCalculate(int index)
        {
            // Swapping the arguments to All.Cross gives the opposite direction: long when Fast
            // moves above Signal, short when it moves below.
            LongSignal[index] = All.Cross(Fast, Signal, index);
            ShortSignal[index] = All.Cross(Signal, Fast, index);

            // The trend flags describe the current state rather than the crossing event. When Fast
            // equals Signal, both flags are false.
            MacdLongTrend[index] = Fast[index] > Signal[index];
            MacdShortTrend[index] = Fast[index] < Signal[index];

            SetBuySellTriggers(index);
        }
    }

    /// <summary>
    /// Uses the same signal scheme as the cross system, with zero in place of the Signal line.
    /// </summary>
    [TradingSystem(
        "MACD Fast Line / Zero Cross System",
        "{065CD372-F9A9-439A-A556-DC8DE3F094CD}",
        Format = "MACD Fast Line / Zero Cross System\r\n" +
                 "Fast = %Fast%, Signal = %Signal%, Histogram = %OsMA%",
        IsOverlay = false,
        Description = "\r\nOverview\r\n\r\n" +
                      "This trading system uses the Moving Average Convergence Divergence (MACD) indicator to generate trading signals.\r\n\r\n" +
                      "Long Entry = MACD Fast Line crosses above Zero\r\n\r\n" +
                      "Long Exit = MACD Fast Line crosses below Zero\r\n\r\n" +
                      "Short Entry = MACD Fast Line crosses below Zero\r\n\r\n" +
                      "Short Exit = MACD Fast Line crosses above Zero \r\n"
    )]
    public class MACDFastLineZeroCrossSystem : MACDTrendSystemBase
    {
        /// <summary>
        /// Filled with 0 on every bar so that All.Cross can compare Fast against a series instead
        /// of a constant.
        /// </summary>
        [Output("MACD Zero Line", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IIndicatorDataSeries MacdZeroLevel { get; set; }

        protected override void OnCalculate(int index)
        {
            // Written before the Cross calls below, which read this bar's value.
            MacdZeroLevel[index] = 0;

            // Argument order sets the direction: Fast rising through zero gives long, and zero
            // rising over Fast gives short.
            LongSignal[index] = All.Cross(Fast, MacdZeroLevel, index);
            ShortSignal[index] = All.Cross(MacdZeroLevel, Fast, index);

            // The comparisons are strict, so a Fast value of exactly 0 sets neither trend.
            MacdLongTrend[index] = Fast[index] > 0;
            MacdShortTrend[index] = Fast[index] < 0;

            // Runs after the signals and trends for this bar have been written.
            SetBuySellTriggers(index);
        }
    }
}
