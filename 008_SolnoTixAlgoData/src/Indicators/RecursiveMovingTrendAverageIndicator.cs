/*
 * Computes a recursive trend average of a chosen price using two self-referencing series per bar.
 * Bot adds the current price to its own decayed previous value. Rmta blends its own decayed
 * previous value with the absolute value of price plus Bot minus Bot one bar back. Both series
 * decay by 1 - mm, where mm = 2 / (Periods + 1), and both start from the current price instead of
 * a prior value when the bar lies near the end of the price series.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Recursive Moving Trend Average", "{0fc42b02-6015-4610-9237-8d5d7a966a55}", IsOverlay = true, Format = "Recursive Mov. Trend Avg. (%Price%,%Periods%) = %RMTA%", Description = "\nRecursive Moving Trend Average\n\nOverview\n\nDeveloped by Dennis Meyers and described in his article entitled “The Japanese Yen, Recursed” published in the December 1998 issue of Technical Analysis of Stocks and Commodities magazine, the Recursive Moving Trend Average is in mathematical terms a Recursive Moving Polynomial Fit”.\n\nMeyers describes this technique as requiring only a small number of past values of the estimated price and the current (today’s) price to predict the next (tomorrow’s) price whereas the Least Squares Polynomial Fit (which is very computationally intensive) requires large numbers of past price points.\n\nInterpretation\n\nMeyers suggests creating a simple “trend oscillator” which he refers to as the “tocs” which is the difference between the Recursive Moving Trend Average and an Exponential Moving Average of the same n-periods.\n\nHe mentions looking for changes in the price series that are above the normal noise fluctuations indicating that a potential uptrend or downtrend has started. This is accomplished by examining the plot of the tosc.\n\nA potential buy signal is generated when the tosc’s value crosses above the “dup” level and a potential sell signal is generated when the tosc’s value crosses below the “-ddn” level.\n\nDuring Meyer’s testing, the optimum “dup” and “-ddn” levels were calculated using optimization, walk-forward testing, out-of-sample testing, and averaging of all testing results.\n\nFor additional information, including the mathematical formulas for the Recursive Moving Trend Average and TOSC, please review Dennis Meyer’s whitepaper entitled “The Japanese Yen, Recursed” published in 1998, which is available from his website.\n")]
    public class RecursiveMovingTrendAverageIndicator : Indicator
    {
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        // Sets the weight mm. At Periods 1, mm is 1, so the carried-over terms vanish and each
        // series depends only on the current bar and Bot one bar back.
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 21, MinValue = 1, MaxValue = 9999)]
        public int Periods { get; set; }

        [Output("(RMTA)", Color = OutputColor.Aqua, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries Rmta { get; set; }

        // Working series with no Output attribute. Rmta reads it both at this bar and one bar
        // back, so Bot must be written before Rmta on every bar.
        public IIndicatorDataSeries Bot { get; set; }
        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // The 1d keeps the division in floating point: Periods 21 gives 2 / 22, about 0.0909,
            // instead of an integer 0.
            var mm = 2 / (Periods + 1d);
            // bp is true when fewer than Periods bars lie from index to the end of the series;
            // with Count 100 and Periods 21, that is index 80 to 99. In that case the current
            // price replaces the previous value. With mm 1/11 and price 110, Bot becomes 10/11 *
            // 110 + 110 = 210, and if Bot one bar back was 199, Rmta becomes 100 + |110 + 210 -
            // 199| / 11 = 111.
            var bp = _price.Count - index < Periods;

            // ReSharper disable once PossiblyMistakenUseOfParamsMethod
            Bot[index] = ((1 - mm) * ((bp) ? _price[index] : All.Prev(Bot, index, _price[index]))) + _price[index];
            // ReSharper disable once PossiblyMistakenUseOfParamsMethod
            Rmta[index] = ((1 - mm) * ((bp) ? _price[index] : All.Prev(Rmta, index, _price[index]))) + mm * Math.Abs(_price[index] + Bot[index] - All.Ref(Bot, index, -1));
        }
    }
}
