/*
 * Computes a Relative Strength Index from a chosen price series, plus a fast and a slow moving
 * average of that RSI, drawn in a separate pane with reference lines at 70, 50 and 30.
 * OnInitialize builds the price series once. For each bar, OnCalculate then fills the price
 * change, gain, loss and gain-to-loss ratio helper series in that order, derives RS from them, and
 * finally smooths RS into FastMA and SlowMA. Each step reads values written earlier in the same
 * call, so the order of assignments matters.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
// ReSharper disable All

namespace SolnoTix.Algo.Data.Indicators
{
    // IsOverlay = false puts the plot in its own pane. The Format tokens name the four RSI and MA
    // parameters and the three outputs RS, FastMA and SlowMA.
    [Indicator("Moving Averages of Relative Strength Index (MA's of RSI)", "{7E625180-B10A-4365-8CFA-8088E0953945}",
        IsOverlay = false, Format = "MA's of RSI (%RsiPriceType%,%RsiPeriod%,%FastPeriod%,%FastMaType%,%SlowPeriod%,%SlowMaType%)\nRSI = %RS%, Fast MA = %FastMA%, Slow MA = %SlowMA%",
        Description = "\nMoving Averages of Relative Strength Index (MA's of RSI)\n\nOverview\n\nThe Moving Averages (MA’s) of RSI indicator consists of a Relative Strength Index (RSI) indicator and two moving averages or the RSI (fast and slow). The Fast MA of RSI and Slow MA of RSI are constructed by calculating different n-periods moving averages of RSI.\n\nInterpretation\n\nThere are several different methods in which the MA’s of RSI indicator can be used to generate trading signals. Here are few of the more common techniques:\n\nCrossovers: 1) RSI / Fast MA or Slow MA Crossover: A buy signal occurs when the RSI crosses above the Fast MA or Slow MA and a sell signal occurs when RSI crosses below the Fast MA or Slow MA. 2) RSI / 50-level Crossover: When the RSI crosses above 50 a buy signal is given. Alternatively, when the RSI crosses below 50 a sell signal is given. 3) Fast MA / Slow MA Crossover: A buy signal occurs when the Fast MA crosses above the Slow MA and a sell signal occurs when Fast MA crosses below the Slow MA.\n\nDivergence: Looking for divergences between the MA’s of RSI indicator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the RSI or the MA’s of RSI; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the RSI or the MA’s of RSI.\n\nOverbought/Oversold Conditions: Much like the original RSI (and other oscillators), the MA’s of RSI indicator can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the RSI or the MA’s of RSI being greater than or equal to the 70% level while an oversold condition is generally described as the RSI or MA’s of RSI being less than or equal to the 30% level. Trades can be generated when any of the MA’s of RSI outputs (RSI, Fast MA or Slow MA) crosses these levels. When the RSI, Fast MA or Slow MA crosses above 30 a buy signal is given. Alternatively, when the RSI, Fast MA or Slow MA crosses below 70 a sell signal is given.\n\nImplementation\n\nThe RSI Price, RSI Periods, Fast MA Periods, Fast MA Type, Slow MA Periods, and Slow MA Type have been parameterized to allow the user full customization of the MA’s of RSI indicator. The RSI is plotted as a solid green line; The Fast MA of RSI is plotted as a solid blue line; The Slow MA of RSI is plotted as a solid red line; Horizontal dashed lines identifying the centerline level and common overbought /oversold levels are displayed at the respective 50/70/30 levels.\n"
        )]

    [LevelLine(70, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(50, Style = LineStyle.Dash, Color = OutputColor.Gray)]
    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Red)]

    public class MovingAveragesOfRelativeStrengthIndexIndicator : Indicator
    {
        // MinValue = 1 on each period parameter keeps every averaging window at least one bar
        // long.
        [Parameter("Fast MA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int FastPeriod { get; set; }

        [Parameter("Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FastMaType { get; set; }

        [Parameter("Slow MA Periods", ParameterType.Integer, DefaultValue = 30, MinValue = 1)]
        public int SlowPeriod { get; set; }

        [Parameter("Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SlowMaType { get; set; }

        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int RsiPeriod { get; set; }

        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType RsiPriceType { get; set; }

        [Output("(RSI)", 
            Style = LineStyle.Solid, Color = OutputColor.Green,
            Thickness = 2)]
        public IIndicatorDataSeries RS { get; set; }

        [Output("(Fast MA)", 
            Style = LineStyle.Solid, Color = OutputColor.Blue,
            Thickness = 1)]
        public IIndicatorDataSeries FastMA { get; set; }

        [Output("(Slow MA)", 
            Style = LineStyle.Solid, Color = OutputColor.Red,
            Thickness = 1)]
        public IIndicatorDataSeries SlowMA { get; set; }
        // Unlike RS, FastMA and SlowMA, these four series carry no Output attribute. They hold
        // per-bar intermediate values that the Wilders smoothing reads back across earlier bars.
        public IIndicatorDataSeries rsi_r { get; set; }

        public IIndicatorDataSeries rsi_rs { get; set; }

        public IIndicatorDataSeries rsi_rsPos { get; set; }

        public IIndicatorDataSeries rsi_rsNeg { get; set; }

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(RsiPriceType);
        }

        protected override void OnCalculate(int index)
        {
            // This is the change from the previous bar, which sits at index + 1. For closes of 105
            // now and 103 before, rsi_r is 2.
            rsi_r[index] = _price[index] - _price[index + 1];
            rsi_rsPos[index] = If(rsi_r[index].Greater(0), rsi_r[index], 0);
            // A loss is stored as a positive size, so a change of -3 becomes 3 and anything else
            // 0. Both the gain and loss series are therefore non-negative and can be smoothed
            // separately.
            rsi_rsNeg[index] = If(rsi_r[index].Less(0), Math.Abs(rsi_r[index]), 0);
            // Takes the Wilder-smoothed gains over the Wilder-smoothed losses across RsiPeriod
            // bars. Both calls read the helper series, so this bar's gain and loss have to be
            // stored first.
            rsi_rs[index] = All.Wilders(index, rsi_rsPos, RsiPeriod) / All.Wilders(index, rsi_rsNeg, RsiPeriod);
            // Maps the ratio into 0 to 100. With smoothed gains of 2 and losses of 1, the ratio is
            // 2 and RS is 100 - 100 / 3, about 66.67; equal gains and losses give 50. With double
            // arithmetic, zero smoothed losses and positive gains make the ratio infinite, and RS
            // then becomes 100.
            RS[index] = 100 - 100 / (1 + rsi_rs[index]);

            // Both averages are taken over the RS output itself, so RS[index] has to be set first.
            // FastPeriod and FastMaType choose the window and the type, a 10-bar exponential
            // average by default.
            FastMA[index] = All.Mov(index, RS, FastPeriod, FastMaType);
            // Applies the same smoothing with the slow settings, a 30-bar exponential average by
            // default. Nothing ties the two periods together, so the fast window can be set longer
            // than the slow one.
            SlowMA[index] = All.Mov(index, RS, SlowPeriod, SlowMaType);
        }
    }

}
