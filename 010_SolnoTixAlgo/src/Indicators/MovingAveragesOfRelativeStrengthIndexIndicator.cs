/*
 * Builds an RSI from the selected price and smooths it with two moving averages. Each OnCalculate
 * call computes the bar's price change and splits it into a gain part and a loss part. It averages
 * each part with All.Wilders over RsiPeriod, turns the ratio of the two averages into a 0 to 100
 * value in RS, and then averages RS with the fast and slow settings. The unplotted rsi_* series
 * keep these intermediate values per bar, and each step reads series written earlier in the same
 * call, so the statement order matters.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{    
    // The %Name% tokens in Format match the property names below, and the three level lines mark
    // 70, 30 and 50 on the 0 to 100 scale that RS produces.
    [Indicator("Moving Averages of Relative Strength Index (MA's of RSI)",
        "{7E625180-B10A-4365-8CFA-8088E0953945}",
        IsOverlay = false,
        Format = "MA's of RSI (%RsiPriceType%,%RsiPeriod%,%FastPeriod%,%FastMaType%,%SlowPeriod%,%SlowMaType%)\nRSI = %RS%, Fast MA = %FastMA%, Slow MA = %SlowMA%",
        Description =
            @"
Moving Averages of Relative Strength Index (MA's of RSI)

Overview

The Moving Averages (MA’s) of RSI indicator consists of a Relative Strength Index (RSI) indicator and two moving averages or the RSI (fast and slow). The Fast MA of RSI and Slow MA of RSI are constructed by calculating different n-periods moving averages of RSI.

Interpretation

There are several different methods in which the MA’s of RSI indicator can be used to generate trading signals. Here are few of the more common techniques:

Crossovers: 1) RSI / Fast MA or Slow MA Crossover: A buy signal occurs when the RSI crosses above the Fast MA or Slow MA and a sell signal occurs when RSI crosses below the Fast MA or Slow MA. 2) RSI / 50-level Crossover: When the RSI crosses above 50 a buy signal is given. Alternatively, when the RSI crosses below 50 a sell signal is given. 3) Fast MA / Slow MA Crossover: A buy signal occurs when the Fast MA crosses above the Slow MA and a sell signal occurs when Fast MA crosses below the Slow MA.

Divergence: Looking for divergences between the MA’s of RSI indicator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the RSI or the MA’s of RSI; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the RSI or the MA’s of RSI.

Overbought/Oversold Conditions: Much like the original RSI (and other oscillators), the MA’s of RSI indicator can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the RSI or the MA’s of RSI being greater than or equal to the 70% level while an oversold condition is generally described as the RSI or MA’s of RSI being less than or equal to the 30% level. Trades can be generated when any of the MA’s of RSI outputs (RSI, Fast MA or Slow MA) crosses these levels. When the RSI, Fast MA or Slow MA crosses above 30 a buy signal is given. Alternatively, when the RSI, Fast MA or Slow MA crosses below 70 a sell signal is given.

Implementation

The RSI Price, RSI Periods, Fast MA Periods, Fast MA Type, Slow MA Periods, and Slow MA Type have been parameterized to allow the user full customization of the MA’s of RSI indicator. The RSI is plotted as a solid green line; The Fast MA of RSI is plotted as a solid blue line; The Slow MA of RSI is plotted as a solid red line; Horizontal dashed lines identifying the centerline level and common overbought /oversold levels are displayed at the respective 50/70/30 levels.
")]
    [LevelLine(70, Color = OutputColor.Red, Style = LineStyle.Dot)]
    [LevelLine(30, Color = OutputColor.Red, Style = LineStyle.Dot)]
    [LevelLine(50, Color = OutputColor.Grey, Style = LineStyle.Dot)]
    public class MovingAveragesOfRelativeStrengthIndexIndicator : Indicator
    {
        // Price series chosen by RsiPriceType, created once in OnInitialize and read on every
        // OnCalculate.
        private IDataSeries _price;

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

        [Output("(RSI)", Color = OutputColor.Aqua, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries RS { get; set; }

        [Output("(Fast MA)", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries FastMA { get; set; }

        [Output("(Slow MA)", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries SlowMA { get; set; }

        // Per-bar price change, positive when the value at index exceeds the value at index + 1.
        public IIndicatorDataSeries rsi_r { get; set; }
        // Ratio of the averaged gains to the averaged losses, which is the input to the RSI
        // formula.
        public IIndicatorDataSeries rsi_rs { get; set; }
        // Gain part of each change, 0 when the change is not positive.
        public IIndicatorDataSeries rsi_rsPos { get; set; }
        // Loss part of each change as a positive number, 0 when the change is not negative.
        public IIndicatorDataSeries rsi_rsNeg { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(RsiPriceType);
        }

        protected override void OnCalculate(int index)
        {
            // The gain and loss series below are both built from this difference, so it must be
            // stored first.
            rsi_r[index] = _price[index] - _price[index + 1];
            // A rise of 0.5 yields 0.5 here and 0 in rsi_rsNeg, while a fall of 0.5 yields 0 here
            // and 0.5 there, so both series stay non-negative.
            rsi_rsPos[index] = If(rsi_r[index].Greater(0.0), rsi_r[index], 0.0);
            rsi_rsNeg[index] = If(rsi_r[index].Less(0.0), Math.Abs(rsi_r[index]), 0.0);
            // Both Wilders calls read their series at index, so the two lines above must run
            // first, and both use RsiPeriod so the gain and loss averages cover the same span.
            rsi_rs[index] = All.Wilders(index, rsi_rsPos, RsiPeriod) / All.Wilders(index, rsi_rsNeg, RsiPeriod);

            // Maps the ratio onto 0 to 100: a ratio of 1 gives 100 - 50 = 50 and a ratio of 3
            // gives 100 - 25 = 75. In double arithmetic, a zero loss average with a positive gain
            // average makes the ratio infinite and RS 100, and two zero averages give NaN.
            RS[index] = 100.0 - (100.0 / (1.0 + rsi_rs[index]));
            // RS[index] is set on the line above, so the fast average includes the current bar's
            // RSI.
            FastMA[index] = All.Mov(index, RS, FastPeriod, FastMaType);
            // Works like the fast line but with its own period and type; with the defaults both
            // averages are exponential, over 10 and 30 bars.
            SlowMA[index] = All.Mov(index, RS, SlowPeriod, SlowMaType);
        }
    }
}
