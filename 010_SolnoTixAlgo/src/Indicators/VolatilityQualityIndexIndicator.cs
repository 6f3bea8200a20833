/*
 * Builds a cumulative volatility-quality line plus short and long simple moving averages of it. A
 * child AverageTrueRangeIndicator, configured with period 1 and Wilders smoothing, supplies the
 * range scale for each bar. Each bar scores the close change against that value and the candle
 * body against the bar range. It then weights the mean bar move by the absolute score and adds the
 * result to a running total.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using Math = System.Math;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Volatility Quality Index (VQI)
    /// </summary>
    [Indicator("Volatility Quality Index", "{cfe0a558-5ec0-42e5-900c-014f287c4a58}",
    Format = "Volatility Quality Index = %SumVQI%\r\nVQI Short MA (%ShMaPeriods%) = %ShortMaSumVQI%\r\nVQI Long MA (%LgMaPeriods%) = %LongMaSumVQI%",
    IsOverlay = false,
    Description = @"
Volatility Quality Index

Overview

The Volatility Quality Index was described by Thomas Stridsman in the August 2002 edition of Technical Analysis of Stocks and Commodities magazine.
")]
    public class VolatilityQualityIndexIndicator : Indicator
    {
        private IDataSeries _h;
        private IDataSeries _c;
        private IDataSeries _l;
        private IDataSeries _o;

        private AverageTrueRangeIndicator _atrIndicator;

        [Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
        public int ShMaPeriods
        { get; set; }

        [Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 200, MinValue = 1, MaxValue = 9999)]

        public int LgMaPeriods 
        { get; set; }

        [Output("(VQI)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkGreen)]
        public IIndicatorDataSeries SumVQi { get; set; }

        [Output("(VQI Short MA)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries ShortMaSumVQi { get; set; }

        [Output("(VQI Long MA)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Yellow)]
        public IIndicatorDataSeries LongMaSumVQi { get; set; }

        public IIndicatorDataSeries Vqi
        { get; set; }

        public IIndicatorDataSeries Vqi1
        { get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
            _o = CreateSeries(DataSeriesType.Open);
            _atrIndicator = CreateIndicator<AverageTrueRangeIndicator>(
                delegate(AverageTrueRangeIndicator e)
                {
                    e.Period = 1;
                    e.SmoothingType = SmoothingType.Wilders;
                }
                );
        }

        protected override void OnCalculate(int index)
        {
            double atrArg1 = _atrIndicator.ATR[index];
            double refC1 = All.Ref(_c, index, -1);
            // When either denominator is zero, the score is carried forward from the previous bar
            // instead. Example: close 102, previous close 100, open 101, high 103, low 99 and an
            // ATR of 4 give (2/4 + 1/4) · 0.5 = 0.375.
            Vqi1[index] = (!atrArg1.Equal(0).ToBool() && !(_h[index] - _l[index]).Equal(0).ToBool()) ? ((_c[index] - refC1).Div(
                                                atrArg1) + (_c[index] - _o[index]).Div(_h[index] - _l[index])) * 0.5 : All.Prev(Vqi1, index, 0);
            // The factor is the mean of the close change and the close–open body, so the example
            // gives 0.375 · (2 + 1) / 2 = 0.5625.
            Vqi[index] = Math.Abs(Vqi1[index]) * (2 * _c[index] - refC1 - _o[index]) * 0.5;
            // This running total covers the whole series. The two averages below smooth this
            // total, not the per-bar values.
            SumVQi[index] = All.Cum(Vqi, index);
            ShortMaSumVQi[index] = All.Mov(index, SumVQi, ShMaPeriods, MovingAverageType.Simple);
            LongMaSumVQi[index] = All.Mov(index, SumVQi, LgMaPeriods, MovingAverageType.Simple);
        }
    }
}
