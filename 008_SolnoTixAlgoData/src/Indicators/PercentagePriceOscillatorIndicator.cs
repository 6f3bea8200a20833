/*
 * Derives a percentage oscillator from two moving averages of selectable price series, then
 * smooths it into a signal line and a histogram. OnInitialize builds the two price series once.
 * Each OnCalculate call fills every series at one index, in this order: FastMa and SlowMa, then
 * Ppo, then the signal and histogram, which read Ppo. The ratio is not multiplied by 100, so a
 * fast average of 101 against a slow one of 100 yields 0.01 rather than 1.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute("Percentage Price Oscillator (PPO)", "{f134fdd4-f468-4602-8e71-1a0503341902}", Format = "%FmaPrice% Price Osc. (%FmaPeriods%,%SmaPeriods%,%SigMaPeriods%)\nPPO = %PPO%\nSignal = %PPOSignal%\nHistogram = %PPOHistogram%", IsOverlay = false, Description = @"
Percentage Price Oscillator (PPO)

Overview

The Percentage Price Oscillator (PPO) is a momentum oscillator with some trend-following characteristics. It expresses the difference between two moving averages as a percentage value that quantifies where the fast moving average is in relation to the slow moving average. The Percentage Price Oscillator is very similar to the Moving Average Convergence/Divergence (MACD), except the MACD expresses the difference of two moving averages as an absolute value. Expressing the difference as a percentage value makes it easier to compare trading instruments with difference prices.

The PPO is calculated by the formula:

PPO = (fast moving average – slow moving average) / slow moving average

Sometimes an additional “signal” (trigger) line is then calculated from the PPO. The signal line is a moving average of the PPO. An additional histogram may also be calculated. The histogram is calculated as the difference between the PPO and its signal line.

Interpretation

The Percentage Price Oscillator is widely used as a trend-following indicator and tends to work most effectively when measuring wide-swinging market movements. There are three basic techniques for using the PPO to generate trading signals.

PPO / Zero-Level Crossover: When the PPO crosses above zero a buy signal is given. Alternatively, when the PPO crosses below zero a sell signal is given.

PPO / Signal line Crossover: A buy signal occurs when the PPO crosses above its Signal line and a sell signal occurs when the PP crosses below its Signal line. 

Divergence: Looking for divergences between the PPO and price can prove to be very effective in identifying potential reversal and/or trend continuation points in price movement. There are several types of divergences: 

Classic Divergence (aka: Regular Divergence)
* Bullish Divergence = Lower lows in price and higher lows in the PPO
* Bearish Divergence = Higher highs in price and lower highs in the PPO

Hidden Divergence (aka: Reverse, Continuation, or Trend Divergence)
* Bullish Divergence = Lower lows in PPO and higher lows in price
* Bearish Divergence = Higher highs in PPO and lower highs in price
")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dot)]
    public class PercentagePriceOscillatorIndicator : Indicator
    {
        // Price series for the fast average, assigned only in OnInitialize; it stays null until
        // then, so OnCalculate depends on initialization running first.
        private IDataSeries _fmaPrice;
        // Price series for the slow average, built from SmaPrice the same way; by default both
        // averages read the same price type.
        private IDataSeries _smaPrice;
        [Parameter("Fast MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType FmaPrice { get; set; }

        // Defaults are 9 fast, 26 slow and 9 signal periods, each bounded to 1 through 9999;
        // nothing requires the fast period to be shorter than the slow one.
        [Parameter("Fast MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
        public int FmaPeriods { get; set; }

        [Parameter("Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FmaType { get; set; }

        [Parameter("Slow MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType SmaPrice { get; set; }

        [Parameter("Slow MA Periods", ParameterType.Integer, DefaultValue = 26, MinValue = 1, MaxValue = 9999)]
        public int SmaPeriods { get; set; }

        [Parameter("Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SmaType { get; set; }

        [Parameter("Signal MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
        public int SigMaPeriods { get; set; }

        [Parameter("Signal MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SigMaType { get; set; }

        [Output("(PPO)", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries Ppo { get; set; }

        [Output("(Signal)", Color = OutputColor.DarkRed, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries PpoSignal { get; set; }

        [Output("(Histogram)", Color = OutputColor.DarkBlue, Style = LineStyle.Points, Thickness = 1)]
        public IIndicatorDataSeries PpoHistogram { get; set; }

        // Has no Output attribute. It keeps the fast average at each index so the ratio can be
        // computed from stored values, alongside SlowMa below.
        public IIndicatorDataSeries FastMa { get; set; }

        public IIndicatorDataSeries SlowMa { get; set; }

        protected override void OnInitialize()
        {
            _fmaPrice = CreateSeries(FmaPrice);
            _smaPrice = CreateSeries(SmaPrice);
        }

        protected override void OnCalculate(int index)
        {
            FastMa[index] = All.Mov(index, _fmaPrice, FmaPeriods, FmaType);
            SlowMa[index] = All.Mov(index, _smaPrice, SmaPeriods, SmaType);
            // Example: fast 99 and slow 100 give (99 - 100) / 100 = -0.01, below the zero level
            // line declared on the class; the division goes through MathUtility.Div rather than
            // the plain operator.
            Ppo[index] = MathUtility.Div(FastMa[index] - SlowMa[index], SlowMa[index]);
            // Averages the Ppo series over SigMaPeriods bars ending at index, so it includes the
            // value stored on the line above and must run after it.
            PpoSignal[index] = All.Mov(index, Ppo, SigMaPeriods, SigMaType);
            // Positive when Ppo is above its signal; for example Ppo 0.012 and signal 0.010 give
            // 0.002.
            PpoHistogram[index] = Ppo[index] - PpoSignal[index];
        }
    }
}
