namespace SolnoTix.Algo.Indicators
{
    using System;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// Choppiness Index Indicator
    /// 
    /// Developed by E.W. Dreiss, the Choppiness Index was designed to be a simple yet practical way to help a trader determine if the market prices are trending or consolidating. It is similar to the ADX (which is also designed to evaluate the strength of a trend and determine if the market is trending or consolidating), however, Dreiss considers the Choppiness Index the superior of the two indicators.
    /// 
    /// Choppiness Index values above 61.8 indicate that the market is likely “choppy” (i.e. moving sideways and consolidating). Higher values typically occur during/after a strong consolidation phase. Higher values could also be interpreted as a warning sign of potential upcoming breakouts after significant consolidation has occurred.
    /// 
    /// Choppiness Index values below 38.2 indicate that the market is likely trending. Lower values typically occur during/after a strong trending phase. Lower values could also be interpreted as a warning sign of potential upcoming consolidation and choppiness after a strong trend phase has occurred.
    /// </summary>
    [LevelLine(61.8, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(38.2, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [Indicator(
        "Choppiness Index",
        "{A65BC1B3-23D4-483A-A716-78F88D3F91D1}",
        IsOverlay = false,
        Format = "Choppiness Index (%Period%) = %ChopIndex%",
        Description = @"
Choppiness Index

Overview

Developed by E.W. Dreiss, the Choppiness Index was designed to be a simple yet practical way to help a trader determine if the market prices are trending or consolidating. It is similar to the ADX (which is also designed to evaluate the strength of a trend and determine if the market is trending or consolidating), however, Dreiss considers the Choppiness Index the superior of the two indicators.

The Choppiness Index uses a scale between 0 and 100. It also typically uses upper and lower bands at 61.8 and 38.2 respectively. The Choppiness Index is constructed by first calculating the true range for each period and summing those values over n-periods. Second, it calculates the highest high value and lowest low value over n-periods and calculates their difference. Third, it divides the sum of the true ranges and calculates the base-10 logarithm of the value. Finally, it divides this value by the base-10 logarithm of n-periods and multiplies the results by 100.

Interpretation

The Choppiness Index does not determine in which direction the market is moving. Its basic premise is that the more heavily the market is trending over the last n-periods the closer to zero the Choppiness Index will be and the more heavily the market is consolidating (i.e. moving sideways or becoming ""choppy"") over the last n-periods the closer to 100 the Choppiness Index will be.

Choppiness Index values above 61.8 indicate that the market is likely “choppy” (i.e. moving sideways and consolidating). Higher values typically occur during/after a strong consolidation phase. Higher values could also be interpreted as a warning sign of potential upcoming breakouts after significant consolidation has occurred.

Choppiness Index values below 38.2 indicate that the market is likely trending. Lower values typically occur during/after a strong trending phase. Lower values could also be interpreted as a warning sign of potential upcoming consolidation and choppiness after a strong trend phase has occurred.		
")]
    public class ChoppinessIndexIndicator : Indicator
    {
        // An ATR with period 1 and Wilder's smoothing is used so that ATR gives each bar's own
        // true range, ready to be summed over Period.
        private AverageTrueRangeIndicator _atrIndicator;
        private IDataSeries _h;
        private IDataSeries _l;
        // Computed once because Period does not change during calculation; with Period 1 it is 0,
        // and the division below is no longer finite.
        private double _log10Period;

        #region Parameters

        [Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        #endregion

        #region Output Series

        [Output("CI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries ChopIndex { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            _atrIndicator = this.CreateIndicator<AverageTrueRangeIndicator>(e =>
            {
                e.Period = 1;
                e.SmoothingType = SmoothingType.Wilders;
            });

            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);

            // With the default 14 this is about 1.146.
            _log10Period = Math.Log10(Period);
        }

        protected override void OnCalculate(int index)
        {
            // CI is 100 times log10 of (sum of true ranges divided by the high-low range) divided
            // by log10(Period). With Period 14, true ranges summing to 28 and a range of 4,
            // log10(7)/log10(14) is about 73.7. A range of zero makes the ratio infinite.
            ChopIndex[index] = (Math.Log10(All.Sum(_atrIndicator.ATR, index, Period, true) / (All.HHV(_h, index, Period) - All.LLV(_l, index, Period)))) / _log10Period * 100.0;
        }
    }
}
