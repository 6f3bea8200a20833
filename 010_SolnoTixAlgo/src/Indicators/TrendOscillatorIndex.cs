/*
 * Computes a recursive trend average, Rmta, from the chosen price and an auxiliary recursive
 * series, Bot. It outputs Rmta minus an exponential moving average of the same price over Periods.
 * Both recursions use the smoothing factor k = 2/(Periods + 1) and read their own earlier values,
 * so Bot must be filled before Rmta at each index.
 */
using System;
using SolnoTix.Algo.Attributes;
using System.ComponentModel.Design;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Trend Oscillator (tosc)", "{7a47abf3-27f5-46bf-bf61-cd0c09c3f3dd}", Format = "Trend Oscillator (tosc) (%Price%,%Periods%) = %TOSC%", IsOverlay = false, Description = @"
Trend Oscillator (tosc)

Overview

Developed by Dennis Meyers and described in his article entitled “The Japanese Yen, Recursed” published in the December 1998 issue of Technical Analysis of Stocks and Commodities magazine, the Trend Oscillator (a.k.a. tosc) is calculated by calculating the difference between Meyer's Recursive Moving Trend Average (also described in that same article) and an exponential moving average of the same n-periods.

Interpretation

Meyers mentions looking for changes in the price series that are above the normal noise fluctuations indicating that a potential uptrend or downtrend has started. This is accomplished by examining the plot of the tosc.

A potential buy signal is generated when the tosc’s value crosses above the “dup” level and a potential sell signal is generated when the tosc’s value crosses below the “-ddn” level.

During Meyer’s testing, the optimum “dup” and “-ddn” levels were calculated using optimization, walk-forward testing, out-of-sample testing, and averaging of all testing results.

For additional information, including the mathematical formulas for the Recursive Moving Trend Average and TOSC, please review Dennis Meyer’s whitepaper entitled “The Japanese Yen, Recursed” published in 1998, which is available from his website.
")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    public class TrendOscillatorIndex : Indicator
    {
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 21, MinValue = 1, MaxValue = 9999)]
        public int Periods { get; set; }

        [Output("(TOSC)", Color = OutputColor.Violet, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries Tosc { get; set; }

        public IIndicatorDataSeries Bot { get; set; }
        public IIndicatorDataSeries Rmta { get; set; }

        IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = this.CreateSeries(this.Price);
        }

        protected override void OnCalculate(int index)
        {
            // Example: with Periods 21, k = 2/22 ≈ 0.0909, so 1 − k ≈ 0.909.
            double k = (MathUtility.Div(2.0, (this.Periods + 1)));
            // First value case
            bool isFirstValue = _price.Count - index < this.Periods;
            // Bot is (1 − k) times its earlier value plus the current price. On seed bars the
            // current price stands in for the earlier value.
            Bot[index] = ((1 - k) * (isFirstValue ? _price[index] : All.Prev(Bot, index, _price[index])) + _price[index]);
            // Rmta is (1 − k) times its earlier value plus k times the absolute value of the price
            // plus the step in Bot from the previous bar. That step comes from All.Ref with offset
            // −1.
            Rmta[index] = ((1 - k) * ((isFirstValue ? _price[index] : All.Prev(Rmta, index, _price[index]))) + ((k * Math.Abs(_price[index] + Bot[index] - All.Ref(Bot, index, -1)))));
            // The output is the gap between the recursive average and a standard exponential
            // average over the same Periods.
            Tosc[index] = (Rmta[index] - All.Mov(index, _price, this.Periods, MovingAverageType.Exponential));
        }
    }
}
