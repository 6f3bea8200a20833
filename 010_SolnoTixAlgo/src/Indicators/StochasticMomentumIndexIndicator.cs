/*
 * Computes the Stochastic Momentum Index from high, low and close. For each bar it takes the
 * close's distance from the midpoint of the Lp-bar high/low range, and the width of that range. It
 * smooths both with exponential averages over Sm and then over Dsmp, and divides the smoothed
 * distance by half the smoothed width, scaled by 100. A further exponential average over Sig gives
 * the signal line. Aux1 to Aux4 carry the intermediate values, and each line in OnCalculate reads
 * what the lines above wrote at the same index, so their order must stay. OnInitialize must run
 * first to bind _h, _l and _c.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Stochastic Momentum Index Indicator.
    /// </summary>
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    [LevelLine(-40, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [Indicator("Stochastic Momentum Index", "{9e8ca6f5-6c10-46c5-82d7-eb87e6bd5470}", Format = "SMI (%lp%,%sm%,%dsmp%,%sig%) = %SMI%\nSMI Signal = %SMISig%", IsOverlay = false, Description = @"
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
")]
    [LevelLine(40, Color = OutputColor.Red, Style = LineStyle.Dash)]
    public class StochasticMomentumIndexIndicator : Indicator
    {
        // Bars of highs and lows behind both the midpoint and the range width.
        [Parameter("Lookback Periods", ParameterType.Integer, DefaultValue = 13)]
        public int Lp { get; set; }

        // First exponential smoothing length, applied to Aux1 and Aux3 alike.
        [Parameter("Smoothing Periods", ParameterType.Integer, DefaultValue = 25)]
        public int Sm { get; set; }

        // Second smoothing length, applied to Aux2 and Aux4 inside the Smi formula.
        [Parameter("Double Smoothing Periods", ParameterType.Integer, DefaultValue = 2)]
        public int Dsmp { get; set; }

        // Length of the exponential average that turns Smi into the signal line.
        [Parameter("Signal Line Periods", ParameterType.Integer, DefaultValue = 3)]
        public int Sig { get; set; }

        [Output("(SMI)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.LightBlue)]
        public IIndicatorDataSeries Smi { get; set; }

        [Output("(SMI Signal Line)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries SmiSig { get; set; }

        // Close minus the range midpoint, before smoothing.
        public IIndicatorDataSeries Aux1 { get; set; }

        // Aux1 after the first exponential average.
        public IIndicatorDataSeries Aux2 { get; set; }

        // Range width, before smoothing.
        public IIndicatorDataSeries Aux3 { get; set; }

        // Aux3 after the first exponential average.
        public IIndicatorDataSeries Aux4 { get; set; }

        private IDataSeries _h;

        private IDataSeries _l;

        private IDataSeries _c;

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {           
            // Example: high 20, low 10, close 18 gives 18 − 15 = 3. The value is positive above
            // the midpoint and negative below it.
            Aux1[index] = _c[index] - 0.5 * (All.HHV(_h, index, Lp) + All.LLV(_l, index, Lp));

            Aux2[index] = All.Mov(index, Aux1, Sm, MovingAverageType.Exponential);

            // Width 10 in the same example. As long as each close lies within its bar's high and
            // low, the distance above is at most half this width.
            Aux3[index] = All.HHV(_h, index, Lp) - All.LLV(_l, index, Lp);

            Aux4[index] = All.Mov(index, Aux3, Sm, MovingAverageType.Exponential);

            // Before smoothing, the example gives 100 · 3 / (0.5 · 10) = 60. Distance and width
            // pass through the same Sm and Dsmp averages, so they stay on the same footing. A
            // width that stays zero through both averages leaves a zero denominator.
            Smi[index] = 100 * (All.Mov(index, Aux2, Dsmp, MovingAverageType.Exponential) / (0.5 * All.Mov(index, Aux4, Dsmp, MovingAverageType.Exponential)));

            // Reads Smi, so it must stay after the Smi assignment.
            SmiSig[index] = All.Mov(index, Smi, Sig, MovingAverageType.Exponential);
        }
    }
}
