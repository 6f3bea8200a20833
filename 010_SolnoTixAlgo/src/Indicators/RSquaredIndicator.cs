/*
 * Measures how close the last Periods bars of price come to a straight line. For each bar,
 * OnCalculate fills working series with a bar position x, the price y, and their squares and
 * product. It then feeds their window sums into Pearson's correlation formula and plots r² as a
 * percentage in R2. A second output, Cv, shows the 95% critical value from the description's table
 * for the period counts it lists. OnInitialize must run first to bind _price, which every
 * OnCalculate call reads.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// R-Squared R2 Indicator.
    /// </summary>
    [Indicator("R-Squared (R2)", "{17680f27-b2bf-46de-8c6e-19b3f3a0bfe4}", Format = "R-Squared (%price%,%periods%) = %R2%", IsOverlay = false, Description = @"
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
")]
    public class RSquaredIndicator : Indicator
    {
        // Chooses the price series (close by default) that OnInitialize turns into _price; it
        // changes y only, never the x positions.
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        // Window length n, used both as the span of the x loop and as the n in every sum formula.
        // At 1, both y1 and the numerator of r are 0, so r evaluates to 0/0.
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Periods { get; set; }

        // r² scaled to 0–100. Prices on a perfect line give 100, whether they rise or fall.
        [Output("(R2)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Black)]
        public IIndicatorDataSeries R2 { get; set; }

        // Holds the fixed critical value from the lookup at the end of OnCalculate, or NaN for any
        // period not in that lookup.
        [Output("(Critical Value - 95%)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Cv { get; set; }

        // x values: positions counted back from the end of the series, rewritten across the window
        // on each call.
        public IIndicatorDataSeries T1 { get; set; }
        
        // x², summed for the y1 term.
        public IIndicatorDataSeries PoweredT1 { get; set; }

        // y values: a copy of the price, written only at the current index, so the same All.Sum
        // calls work on x and y alike.
        public IIndicatorDataSeries T2 { get; set; }

        // y², summed for the y2 term.
        public IIndicatorDataSeries PoweredT2 { get; set; }

        // x·y products, summed for the numerator of r.
        public IIndicatorDataSeries Multiplied { get; set; }

        // Bound once in OnInitialize from the Price choice; read for every bar.
        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        // Computes r = (nΣxy − ΣxΣy) / (√(nΣx² − (Σx)²) · √(nΣy² − (Σy)²)), with each Σ taken by
        // All.Sum over period bars at index.
        protected override void OnCalculate(int index)
        {
            // x counts down as index rises (Count 100, index 99 gives 1). The reversed direction
            // only flips the sign of r, and squaring removes it. x is written again over the whole
            // window on every bar: a stored x goes stale once new bars shift the series (a full
            // chart keeps its bar count, so each new bar would repeat the x of the bar before it).
            for (var j = index; j < index + Periods && j < _price.Count; j++)
            {
                // Example: Count 100, index 96, Periods 3 writes x = 4, 3, 2 at j = 96, 97, 98.
                // The j < Count test keeps the loop inside the series near its end.
                T1[j] = _price.Count - j;
                PoweredT1[j] = Math.Pow(T1[j], 2);
                Multiplied[j] = T1[j] * _price[j];
            }

            T2[index] = _price[index];

            PoweredT2[index] = Math.Pow(T2[index], 2);

            // Copies Periods once, so every formula below uses the same n.
            int period = Periods;

            // y1 is n times the spread of x. For consecutive x it is positive once n ≥ 2: with n =
            // 3, 3·14 − 6² = 6.
            double y1 = period *
                        All.Sum(PoweredT1, index, period, true) - Math.Pow(All.Sum(T1, index, period, true), 2);
            
            // Same form for prices. If every price in the window is equal, y2 is 0 and so is the
            // denominator of r.
            double y2 = period *
                        All.Sum(PoweredT2, index, period, true) - Math.Pow(All.Sum(T2, index, period, true), 2);            

            // Example with x = 3, 2, 1 and y = 10, 11, 12: numerator 3·64 − 6·33 = −6, y1 = 6, y2
            // = 3·365 − 33² = 6, so r = −6 / (√6·√6) = −1.
            double r = (period * All.Sum(Multiplied, index, period, true) - (All.Sum(T1, index, period, true) *
                       All.Sum(T2, index, period, true))) / (Math.Sqrt(y1) * Math.Sqrt(y2));

            // Squaring drops the sign that the counting-down x gives, so the example r = −1
            // becomes 100.
            R2[index] = (Math.Pow(r, 2)) * 100;

            // Nested conditional lookup of the description's table. Periods 14 gives 27, while an
            // unlisted count such as 15 gives NaN.
            Cv[index] = period == 120 ? 3 : period == 60 ? 6 : period == 50 ? 8 : period == 30 ? 13 :
                        period == 25 ? 16 : period == 20 ? 20 : period == 14 ? 27 : period == 10 ? 40 :
                        period == 5 ? 77 : double.NaN;
        }
    }
}
