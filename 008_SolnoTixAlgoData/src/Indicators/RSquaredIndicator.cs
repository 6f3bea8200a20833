/*
 * Rates how closely price follows a straight line: for each bar it takes the Pearson correlation
 * between a countdown bar number (x) and price (y) over a window of Periods bars, squares it, and
 * stores it as a percentage in R2. Per-bar helper series hold x, y, their squares and the xy
 * products, so each least-squares sum can be taken with All.Sum. Cv holds the 95% critical value
 * for the period counts listed in the description, and NaN for any other count. OnInitialize must
 * run before OnCalculate, because _price is null until then.
 */
using System;
using System.Drawing;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators 
{
    [IndicatorAttribute("R-Squared (R2)", "{17680f27-b2bf-46de-8c6e-19b3f3a0bfe4}",
        Description = @"
R-Squared

Overview

R-Squared is a linear regression method that helps quantify the strength of market trends (i.e. “trendiness of prices). The more closely prices move in a straight line over n-periods (forming a linear relationship), the stronger the trend. R-Squared values represent the percentage of price movement that can be explained by linear regression. For example, if the R-Squared value over 14 periods is at 50% then that means that 50% of the price movement can be explained by linear regression and the remaining 50% is random noise. 

Interpretation

To determine if a trend is statistically significant for an n-periods linear regression line a 95% confidence level is required. The 95% confidence level varies based on the number of periods being evaluated. If the R-Squared value is less than its corresponding 95% confidence level for a given n-periods it is generally assumed that no statistically significant trend exists. The table below outlines the recommended number of R-Squared periods and their corresponding 95% confidence levels.

# of Periods / R2 Critical Value (95% Confidence)
5  / 77
10 / 40
14 / 27
20 / 20
25 / 16
30 / 13
50 / 8
60 / 6
120 / 3

There are many ways to use linear regression and R-Squared to generate potential trading opportunities. 

One such method recommends using R-Squared in conjunction with the Linear Regression Slope. R-Squared defines the strength of the trend and the Linear Regression Slope defines the general direction of the trend (positive or negative). Potential trading signals would be generated with respect to the direction of the Linear Regression Slope while the R-Squared remained above its 95% confidence level.

Another method recommends using R-Squared in conjunction with oscillators. Potential trading signals would be generated with respect to the oscillator’s overbought and oversold levels while R-Squared remains low (i.e. well below its 95% confidence level) indicating that prices are less “trendy”.

For additional information you may wish to refer to Tushar Chande’s and Stanley Kroll’s book entitled, “The New Technical Trader”.
",
        Format = "R-Squared (%price%,%periods%) = %R2%",
        IsOverlay = false
    )]
    public class RSquaredIndicator : Indicator
	{
        IDataSeries _price;

        [ParameterAttribute("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        // Periods sets both the length of the sums and how many bars the x loop writes. With
        // Periods = 1 the x spread n·Σx² − (Σx)² is 1·x² − x² = 0, so r comes out NaN.
        [ParameterAttribute("Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Periods { get; set; }

        [OutputAttribute("(R2)", Color = OutputColor.Black, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries R2 { get; set; }

        [OutputAttribute("(Critical Value - 95%)", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IIndicatorDataSeries Cv { get; set; }

        public IIndicatorDataSeries T1 { get; set; }

        public IIndicatorDataSeries PoweredT1 { get; set; }

        // The y term is a copy of price written only at the current index. Its window sums
        // therefore hold values only for bars whose OnCalculate has already run.
        public IIndicatorDataSeries T2 { get; set; }

        public IIndicatorDataSeries PoweredT2 { get; set; }

        public IIndicatorDataSeries Multiplied { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // The x term counts down toward the last bar, so the sign of r flips against time;
            // squaring hides the direction. x is written again over the whole window on every
            // bar: a stored x goes stale once new bars shift the series (a full chart keeps its
            // bar count, so each new bar would repeat the x of the bar before it).
            // Squares and xy products are stored as series so that each sum below can run over
            // its own window.
            for (var j = index; j < index + Periods && j < _price.Count; j++)
            {
                // Example: with 100 bars, index 90 and Periods 14, the loop stops at j = 99 and
                // writes x = 10 down to 1. The other four window positions are not written by this
                // call.
                T1[j] = _price.Count - j;
                PoweredT1[j] = Math.Pow(T1[j], 2);
                Multiplied[j] = T1[j] * _price[j];
            }
            T2[index] = _price[index];
            PoweredT2[index] = Math.Pow(T2[index], 2);

            var period = Periods;
            // Each base is n times the sum of squares minus the squared sum, which is n² times the
            // population variance of x or of y. It is zero whenever every value in the window is
            // equal.
            var base1 = period * All.Sum(PoweredT1, index, period, true) - Math.Pow(All.Sum(T1, index, period, true), 2);
            var base2 = period * All.Sum(PoweredT2, index, period, true) - Math.Pow(All.Sum(T2, index, period, true), 2);
            var numerator = ((period * All.Sum(Multiplied, index, period, true)) - (All.Sum(T1, index, period, true) * 
                All.Sum(T2, index, period, true)));
            // Double division never throws. A zero base, as from a flat price window, yields NaN
            // or infinity here instead of an exception.
            var r = numerator / (Math.Sqrt(base1) * Math.Sqrt(base2));
            // Squaring drops the sign of r: r = 0.5 gives R2 = 25, and r = −0.9 gives 81.
            R2[index] = Math.Pow(r, 2) * 100;
            // Only exact matches take a table value. Periods = 14 gives 27, while Periods = 15
            // matches nothing and gives NaN.
            Cv[index] =
                period == 5 ? 77 :
                period == 10 ? 40 :
                period == 14 ? 27 :
                period == 20 ? 20 :
                period == 25 ? 16 :
                period == 30 ? 13 :
                period == 50 ? 8 :
                period == 60 ? 6 :
                period == 120 ? 3 : double.NaN;
        }
    }
}
