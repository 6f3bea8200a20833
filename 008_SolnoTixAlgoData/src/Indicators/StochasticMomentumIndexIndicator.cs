/*
 * Measures where the close sits relative to the midpoint of the Lp-bar high–low range, as a signed
 * percentage of half that range. The distance from the midpoint (Aux1) and the range (Aux3) are
 * each smoothed by an exponential average over Sm bars (Aux2, Aux4), then again over Dsmp bars,
 * and the ratio of the two becomes Smi. SmiSig is an exponential average of Smi over Sig bars.
 * Each average reads the series assigned just before it, at this bar and earlier ones, so the
 * assignments must run in this order.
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
    [IndicatorAttribute("Stochastic Momentum Index", "{9e8ca6f5-6c10-46c5-82d7-eb87e6bd5470}", 
                        Description = @"
Stochastic Momentum Index

Overview

Created by William Blau, the Stochastic Momentum Index was described in the January 1993 issue of Technical Analysis of Stocks and Commodities magazine.

The SMI is a smoother version of the classic Stochastic Oscillator with an interesting twist. Instead of calculating the distance the current price relative to the recent n-period high/low range, the SMI is calculated by comparing the price to the midpoint average of the n-period high/low range. The raw price differences are then smoothed by a double EMA (an EMA of an EMA of the raw price differences). When the close is greater than the midpoint of the range, the SMI is positive. When the close is less than the midpoint of the range, it is negative.

The result is an oscillator that ranges between +/- 100 and is less erratic than an equal period Stochastic Oscillator.

Interpretation

Popular methods for interpreting the Stochastic Momentum Index include:

1. Overbought/Oversold Level Crossovers:  +/- 40 are popular levels. Buy when the SMI falls below the oversold and then rises above that level; Sell when the SMI rises above the overbought level and then falls below that level. 

2. Signal Line Crossovers:  Buy when the SMI rises above its signal line and sell when the SMI falls below the signal line.

3. Divergences:  For example, where prices are making a series of new highs and the SMI is failing to surpass its previous highs.

Implementation

The Lookback Periods, Smoothing Periods, Double Smoothing Periods, and Signal Line Periods inputs have been parameterized to allow the user full customization of this indicator.
",
                        Format = @"SMI (%lp%,%sm%,%dsmp%,%sig%) = %SMI%
SMI Signal = %SMISig%",
                        IsOverlay = false)]
    [LevelLine(40, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    [LevelLine(-40, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class StochasticMomentumIndexIndicator : Indicator
    {
        // High, low and close are fixed series here; unlike the other indicators, there is no
        // price parameter.
        IDataSeries _h;
        IDataSeries _l;
        IDataSeries _c;

        [ParameterAttribute("Lookback Periods", ParameterType.Integer, DefaultValue = 13)]
        public int Lp { get; set; }

        [ParameterAttribute("Smoothing Periods", ParameterType.Integer, DefaultValue = 25)]
        public int Sm { get; set; }

        [ParameterAttribute("Double Smoothing Periods", ParameterType.Integer, DefaultValue = 2)]
        public int Dsmp { get; set; }

        [ParameterAttribute("Signal Line Periods", ParameterType.Integer, DefaultValue = 3)]
        public int Sig { get; set; }

        [OutputAttribute("(SMI)", Color = OutputColor.LightBlue, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Smi { get; set; }

        [OutputAttribute("(SMI Signal Line)", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries SmiSig { get; set; }

        public IIndicatorDataSeries Aux1 { get; set; }

        public IIndicatorDataSeries Aux2 { get; set; }

        public IIndicatorDataSeries Aux3 { get; set; }

        public IIndicatorDataSeries Aux4 { get; set; }


        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // Example: over Lp bars, a highest high of 110, a lowest low of 90 and a close of 105
            // give a midpoint of 100 and Aux1 = 5.
            Aux1[index] = _c[index] - (0.5 * (All.HHV(_h, index, Lp) + All.LLV(_l, index, Lp)));
            Aux2[index] = All.Mov(index, Aux1, Sm, MovingAverageType.Exponential);
            // Aux3 is the full range over the same window, 20 in the example above. It is zero on
            // any bar whose highest high equals its lowest low over Lp bars.
            Aux3[index] = All.HHV(_h, index, Lp) - All.LLV(_l, index, Lp);
            Aux4[index] = All.Mov(index, Aux3, Sm, MovingAverageType.Exponential);
            // Half the range is the distance from the midpoint to either edge. So with no
            // smoothing, a close at the high maps to 100, a close at the low to −100, and the
            // example above gives 100 × 5 / (0.5 × 20) = 50. A smoothed range of 0 makes this
            // double division yield NaN or infinity.
            Smi[index] = 100 * (All.Mov(index, Aux2, Dsmp, MovingAverageType.Exponential) / 
                                (0.5 * All.Mov(index, Aux4, Dsmp, MovingAverageType.Exponential)));
            // SmiSig reads the Smi value already stored at this index, so this line must follow
            // the Smi assignment.
            SmiSig[index] = All.Mov(index, Smi, Sig, MovingAverageType.Exponential);
        }
    }
}
