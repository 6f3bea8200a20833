/*
 * Computes a stochastic oscillator over RSI values instead of price. Each OnCalculate call fills a
 * chain of intermediate series. The bar's price change is split into a gain in RsiR1 and a loss in
 * RsiR2, and Wilders averages of the two form the ratio rs. The RSI goes into Rs, and the raw
 * stochastic of Rs over PerK bars goes into Aux. Two moving averages then give the plotted
 * StochRsi and StochRsiD. The price series is chosen once in OnInitialize from RsiPrice. Every
 * stage reads series written earlier in the same call, so the statement order must be kept.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>   A stochastic rsi oscillator indicator. </summary>
    [Indicator(
        "Stochastic RSI Oscillator",
        "{5b034164-c08c-405f-8679-b5eb9fbc2fe9}",
        Format = "Stochastic RSI Osc. (%rsiprice%,%rsiperiods%,%PerK%,%Sl%,%mtK%,%PerD%,%mtD%) = %StochRSI%",
        IsOverlay = false,
        Description =
@"
Stochastic RSI Oscillator

Overview

Introduced by Tuschar Chande and Stanley Kroll in their December, 1992 Stocks and Commodities article entitled, “Stochastic RSI and Dynamic Momentum Index”, the Stochastic RSI Oscillator attempts to combine ideas from two indicators – the Relative Strength Index (RSI) and the Stochastic Oscillator. As its name implies, the Stochastic RSI Oscillator is the RSI run through the stochastic algorithm. The Stochastic RSI Oscillator is a momentum indicator designed to show the relation of the current RSI value relative to its high/low range over a given number of periods using a scale of 0-100. 

The Stochastic RSI Oscillator, much like the other stochastic oscillators, is typically plotted as 2 lines: the StochRSI line and %D. The StochRSI is the main (fast) line and %D is the signal (slow) line. 

The Stochastic RSI Oscillator is calculated by the formula:

StochRSI = ((Today's RSI - Lowest RSI Low in %K Periods) / (Highest RSI High in %K Periods - Lowest RSI Low in %K Periods)) * 100
Slowing StochRSI = 3-period moving average of StochRSI; using a 1-period moving average of StochRSI eliminates this slowing (or smoothing) of the StochRSI
%D = 3-period moving average of Slowing StochRSI

Interpretation

There are three basic techniques for using the Stochastic RSI Oscillator to generate trading signals.

Crossovers: 1) StochRSI / %D line Crossover: A buy signal occurs When the StochRSI crosses above the %D line and a sell signal occurs when the StochRSI crosses below the %D line. 2) StochRSI / 50-level Crossover: When the StochRSI crosses above 50 a buy signal is given. Alternatively, when the StochRSI crosses below 50 a sell signal is given.

Divergence: Looking for divergences between the Stochastic RSI Oscillator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the Stochastic RSI Oscillator; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the Stochastic RSI Oscillator.

Overbought/Oversold Conditions: The Stochastic RSI Oscillator can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the Stochastic RSI Oscillator being greater than or equal to the 80% level while an oversold condition is generally described as the Stochastic Oscillator being less than or equal to the 20% level. Trades can be generated when the Stochastic RSI Oscillator crosses these levels. A buy signal occurs when the Stochastic RSI Oscillator declines below 20% and then rises above that level. A sell signal occurs when the Stochastic RSI Oscillator rises above 80% and then declines below that level.

Implementation

The RSI Price, RSI Periods, StochRSI %K Periods, StochRSI % Method, StochRSI %D Periods, and StochRSI %D Method inputs have been parameterized to allow the user full customization of the Stochastic RSI Oscillator. The StochRSI line is plotted as a solid purple line. The %D line is plotted as a dashed purple line. Horizontal dashed lines identifying the centerline level and common overbought/oversold levels are displayed at the respective 50/80/20 levels.
")]
    [LevelLine(80, Color = OutputColor.Red, Style = LineStyle.DashDot)]
    [LevelLine(50, Color = OutputColor.Gray, Style = LineStyle.DashDot)]
    [LevelLine(20, Color = OutputColor.Red, Style = LineStyle.DashDot)]
    public class StochasticRsiOscillatorIndicator : Indicator
    {
        // Price series selected by RsiPrice; assigned in OnInitialize and read at the current bar
        // and through All.Ref at the prior bar.
        private IDataSeries _price;

        // Chooses which price the RSI is built from; it is read only in OnInitialize, so it fixes
        // the series once.
        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType RsiPrice { get; set; }

        // Length passed to both Wilders averages, so gains and losses are smoothed over the same
        // window.
        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14)]
        public Int32 RsiPeriods { get; set; }

        // Window over which Rs is ranked, through All.LLV and All.HHV, to produce Aux.
        [Parameter("Stochastic RSI %K Periods", ParameterType.Integer, DefaultValue = 14)]
        public Int32 PerK { get; set; }

        // Length of the first moving average, from Aux into StochRsi; the default is 1.
        [Parameter("Stochastic RSI %K Slowing Periods", ParameterType.Integer, DefaultValue = 1)]
        public Int32 Sl { get; set; }

        // Method of the first moving average, from Aux into StochRsi.
        [Parameter("Stochastic RSI %K Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtK { get; set; }

        // Length of the %D average taken over StochRsi.
        [Parameter("Stochastic RSI %D Periods", ParameterType.Integer, DefaultValue = 3)]
        public Int32 PerD { get; set; }

        // Method of the %D average, independent of MtK.
        [Parameter("Stochastic RSI %D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtD { get; set; }

        // Plotted line: Aux smoothed over Sl bars with MtK.
        [Output("(StochRSI)", Color = OutputColor.Purple, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries StochRsi { get; set; }

        // Plotted signal line: StochRsi smoothed over PerD bars with MtD.
        [Output("(StochRSI %D)", Color = OutputColor.Purple, Style = LineStyle.DashDot, Thickness = 1)]
        public IIndicatorDataSeries StochRsiD { get; set; }

        // Gain for each bar: the price change when it is positive, otherwise 0.
        public IIndicatorDataSeries RsiR1 { get; set; }

        // Loss for each bar, stored as a positive number through Math.Abs, otherwise 0.
        public IIndicatorDataSeries RsiR2 { get; set; }

        // RSI value for each bar, computed from the local ratio rs.
        public IIndicatorDataSeries Rs { get; set; }

        // Raw stochastic of the RSI before any smoothing.
        public IIndicatorDataSeries Aux { get; set; }

        // Builds the price series once from RsiPrice; OnCalculate reads _price on every call.
        protected override void OnInitialize()
        {
            // Init.
            _price      = CreateSeries(RsiPrice);
        }

        // Worked through for one bar: a change of +2 goes to RsiR1 as 2, with RsiR2 at 0. If the
        // two Wilders averages then come out as 1.5 and 0.5, rs is 3 and the RSI is 100 - 100 / 4
        // = 75. If the lowest and highest RSI over PerK bars are 50 and 100, Aux is (75 - 50) / 50
        // * 100 = 50. The 100.0 literal keeps the RSI division in floating point.
        protected override void OnCalculate(Int32 index)
        {
            // Price change.
            var pr      = _price[index] - All.Ref(_price, index, -1);

            // R Ups.
            RsiR1[index]= LogicalExtension.Greater(pr, 0) == 1 ? pr : 0;

            // R Dws.
            RsiR2[index]= LogicalExtension.Less(pr, 0) == 1 ? Math.Abs(pr) : 0;

            // Rs.
            var rs      = All.Wilders(index, RsiR1, RsiPeriods) / All.Wilders(index, RsiR2, RsiPeriods);

            // RSI.
            Rs[index]   = 100 - 100.0 / (1 + rs);

            // Fast series.
            Aux[index]  = (Rs[index] - All.LLV(Rs, index, PerK)) / (All.HHV(Rs, index, PerK) - All.LLV(Rs, index, PerK)) * 100;

            // Fast & Slow.
            StochRsi[index] = All.Mov(index, Aux, Sl, MtK);
            // %D is averaged from the smoothed StochRsi rather than from Aux, so this line must
            // follow the StochRsi assignment above.
            StochRsiD[index]= All.Mov(index, StochRsi, PerD, MtD);
        }
    }
}
