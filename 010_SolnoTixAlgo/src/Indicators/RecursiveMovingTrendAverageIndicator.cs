/*
 * Computes a recursively smoothed trend line over the chosen price. Each OnCalculate call first
 * updates the helper series Bot from its previous value and the current price. It then updates
 * Rmta from its own previous value and the change in Bot, so Bot must be written before Rmta at
 * every index.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using System;
using System.Linq;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Recursive Moving Trend Average", "{0fc42b02-6015-4610-9237-8d5d7a966a55}", Format = "Recursive Mov. Trend Avg. (%Price%,%Periods%) = %RMTA%", IsOverlay = true, Description = @"
Recursive Moving Trend Average

Overview

Developed by Dennis Meyers and described in his article entitled “The Japanese Yen, Recursed” published in the December 1998 issue of Technical Analysis of Stocks and Commodities magazine, the Recursive Moving Trend Average is in mathematical terms a Recursive Moving Polynomial Fit”.

Meyers describes this technique as requiring only a small number of past values of the estimated price and the current (today’s) price to predict the next (tomorrow’s) price whereas the Least Squares Polynomial Fit (which is very computationally intensive) requires large numbers of past price points.

Interpretation

Meyers suggests creating a simple “trend oscillator” which he refers to as the “tocs” which is the difference between the Recursive Moving Trend Average and an Exponential Moving Average of the same n-periods.

He mentions looking for changes in the price series that are above the normal noise fluctuations indicating that a potential uptrend or downtrend has started. This is accomplished by examining the plot of the tosc.

A potential buy signal is generated when the tosc’s value crosses above the “dup” level and a potential sell signal is generated when the tosc’s value crosses below the “-ddn” level.

During Meyer’s testing, the optimum “dup” and “-ddn” levels were calculated using optimization, walk-forward testing, out-of-sample testing, and averaging of all testing results.

For additional information, including the mathematical formulas for the Recursive Moving Trend Average and TOSC, please review Dennis Meyer’s whitepaper entitled “The Japanese Yen, Recursed” published in 1998, which is available from his website.
")]
    public class RecursiveMovingTrendAverageIndicator : Indicator
    {
        IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 21, MinValue = 1, MaxValue = 9999)]
        public int Periods { get; set; }

        [Output("(RMTA)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries Rmta { get; set; }

        // Helper series that accumulates price with decay factor 1 - alpha. It is not plotted, but
        // its neighbouring value is read back through All.Ref for the Rmta step.
        public IIndicatorDataSeries Bot { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // Smoothing factor from the period count: Periods 21 gives 2 / 22, about 0.0909, so
            // the previous value carries a weight of about 0.909.
            var alpha = 2.0 / (Periods + 1.0);
            // True when Count minus index is below Periods. With Count 100 and Periods 21, that
            // holds for index 80 to 99, and for those bars the current price stands in for the
            // previous Bot and Rmta.
            var first = _price.Count - index < Periods;

            // With alpha about 0.0909, previous Bot 1000 and price 100, Bot becomes 0.909 * 1000 +
            // 100, about 1009.1. All.Prev is given the current price as its fallback.
            Bot[index] = (1.0 - alpha) * (first ? _price[index] : All.Prev(Bot, index, _price[index])) + _price[index];
            Rmta[index] = (1.0 - alpha) * (first ? _price[index] : All.Prev(Rmta, index, _price[index])) +
                           alpha * Math.Abs(_price[index] + Bot[index] - All.Ref(Bot, index, -1));
        }
    }
}
