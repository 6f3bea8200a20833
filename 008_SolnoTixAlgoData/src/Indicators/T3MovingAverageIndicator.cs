/*
 * Smooths a chosen price by running All.Mov six times in a chain, each pass feeding on the series
 * of the pass before it. It then blends the third through sixth passes with weights built from the
 * volume factor B. E1 through E5 are kept as series because each later pass reads the earlier pass
 * as a series. The sixth pass is needed only for the current bar, so it stays a local.
 * OnInitialize must run first to create the price series.
 */
using SolnoTix.Algo;

using System;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator(
      "Moving Average - Tillson's T3",
      "{c18fa220-986b-4d00-b524-b286c5751e75}",
      Format = "T3 MA (%Price%,%tPr%,%MaType%,%b%) = %T3MA%",
      IsOverlay = true,
      Description = @"
T3 Moving Average

Overview

The T3 Moving Average was described by Tim Tillson in the January, 1998 issue of 'Technical Analysis of Stocks & Commodities' article Smoothing Techniques for More Accurate Signals. The T3 is a significant improvement over traditional moving averages; it's smoother with much less lag. However, it can overshoot price as it attempts to re-align itself with current market prices.

Interpretation

Since the T3 is a type of moving average, it can be used in methods similar to those of other moving averages. The most popular method of interpreting a moving average is to compare the relationship between a moving average of the price with the price itself. A buy signal is generated when the price rises above its moving average and a sell signal is generated when the price falls below its moving average. 

Also popular are various types of moving average crossover systems. Such systems often include two or more moving averages crossing above/below each other and perhaps even utilizing other indicators as additional entry and exit confirmation signals. The combinations of conditions for these types of systems are almost limitless! 

Moving averages can also be calculated and plotted on indicators. The interpretation of an indicator's moving average is similar to the interpretation of the price’s moving average: when the indicator rises above its moving average, it signifies a continued upward movement by the indicator; when the indicator falls below its moving average, it signifies a continued downward movement by the indicator.

Implementation

The Price, Periods, MA Type, and Volume Factor inputs have been parameterized to allow the user full customization of the T3 Moving Average indicator. 
")]
    public class T3MovingAverageIndicator : Indicator
    {
        #region Variables

        private IDataSeries _price;
        
        #endregion

        #region Parameters

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        // The same period and average type are used for all six passes.
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 8)]
        public int Tpr { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MaType { get; set; }

        // Volume factor, limited to 0 through 5. At 0 the weights reduce to c4 = 1 and the others
        // to 0, so the output equals E3.
        [Parameter("Volume Factor", ParameterType.Double, DefaultValue = 0.7,MinValue = 0,MaxValue=5)]
        public double B { get; set; }

        #endregion

        #region Outputs

        [Output("(T3)", Color = OutputColor.Gold, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries T3Ma { get; set; }

        // Intermediate passes with no Output attribute. Each one is written at index before the
        // next pass reads it.
        public IIndicatorDataSeries E1 { get; set; }
        public IIndicatorDataSeries E2 { get; set; }
        public IIndicatorDataSeries E3 { get; set; }
        public IIndicatorDataSeries E4 { get; set; }
        public IIndicatorDataSeries E5 { get; set; }


        #endregion

        #region Indicator Members

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            E1[index] = All.Mov(index, _price, Tpr, MaType);
            E2[index] = All.Mov(index, E1, Tpr, MaType);
            E3[index] = All.Mov(index, E2, Tpr, MaType);
            E4[index] = All.Mov(index, E3, Tpr, MaType);
            E5[index] = All.Mov(index, E4, Tpr, MaType);

            double tempValue = All.Mov(index, E5, Tpr, MaType);

            // The four weights sum algebraically to 1 for any B, so a constant price yields that
            // same constant. With B = 0.7: c1 = −0.343, c2 = 2.499, c3 = −6.069 and c4 = 4.913.
            double c1 = -Math.Pow(B, 3);
            double c2 = 3 * (Math.Pow(B, 2) + Math.Pow(B, 3));
            double c3 = -6 * Math.Pow(B, 2) - 3 * B - 3 * Math.Pow(B, 3);
            double c4 = 1 + 3 * B + Math.Pow(B, 3) + 3 * Math.Pow(B, 2);

            // Because c1 and c3 are negative, the blend can land outside the range of the four
            // passes it mixes.
            T3Ma[index] = c1 * tempValue + c2 * E5[index] + c3 * E4[index] + c4 * E3[index];
        }
        #endregion
    }
}
