/*
 * Computes a Volatility Quality Index from open, high, low and close, using an ATR indicator set
 * to a one-bar period. Each bar blends the close-to-previous-close change, measured against ATR,
 * with the open-to-close change, measured against the bar's range. That blend is weighted by the
 * price movement and added to a running total, SumVQi. SumVQi is then averaged over a short and a
 * long simple window. Each series is written before the next line reads it.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Volatility Quality Index",
        "{cfe0a558-5ec0-42e5-900c-014f287c4a58}",
        Format = "Volatility Quality Index = %SumVQI%\nVQI Short MA (%ShMaPeriods%) = %ShortMaSumVQI%\nVQI Long MA (%LgMaPeriods%) = %LongMaSumVQI%",
        IsOverlay = false,
        Description = @"
Volatility Quality Index

Overview

The Volatility Quality Index was described by Thomas Stridsman in the August 2002 edition of Technical Analysis of Stocks and Commodities magazine.
")]
    public class VolatilityQualityIndexIndicator : Indicator
    {
        IDataSeries _h;
        IDataSeries _c;
        IDataSeries _l;
        IDataSeries _o;
        /// <summary>
        /// Child ATR indicator created in OnInitialize with Period 1 and simple smoothing; its ATR
        /// output is read at the same index.
        /// </summary>
        AverageTrueRangeIndicator _atrIndicator;

        [Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
        public int ShMaPeriods{ get; set; }

        [Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 200, MinValue = 1, MaxValue = 9999)]
        public int LgMaPeriods{ get; set; }

        [Output("(VQI)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkGreen)]
        public IIndicatorDataSeries SumVQi{ get; set; }

        [Output("(VQI Short MA)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries ShortMaSumVQi{ get; set; }

        [Output("(VQI Long MA)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Yellow)]
        public IIndicatorDataSeries LongMaSumVQi{ get; set; }

        public IIndicatorDataSeries Vqi{ get; set; }

        public IIndicatorDataSeries Vqi1{ get; set; }

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
            _o = CreateSeries(DataSeriesType.Open);
            _atrIndicator = CreateIndicator<AverageTrueRangeIndicator>(e =>
            {
                e.Period = 1;
                e.SmoothingType = SmoothingType.SimpleMovingAverage;
            });
        }

        protected override void OnCalculate(int index)
        {
            double atr = _atrIndicator.ATR[index];
            double refc = All.Ref(_c, index, -1);

            // When neither ATR nor the high-low range is zero, the two ratios are averaged;
            // otherwise the value falls back to All.Prev on Vqi1 with 0 as its default. Example:
            // close 10, previous close 9, open 9.5, high 10.5, low 9 and ATR 1.5 give (0.667 +
            // 0.333) * 0.5 = 0.5.
            Vqi1[index] = !LogicalExtension.ToBool(LogicalExtension.Equal(atr, 0)) && !LogicalExtension.ToBool(LogicalExtension.Equal(_h[index] - _l[index], 0)) ? 
                (MathUtility.Div(_c[index] - refc, atr) + 
                MathUtility.Div(_c[index] - _o[index], _h[index] - _l[index])) * 0.5 : 
                All.Prev(Vqi1, index, 0);

            // Continuing the example: 0.5 * (20 - 9 - 9.5) * 0.5 = 0.375.
            Vqi[index] = Math.Abs(Vqi1[index]) * (2 * _c[index] - refc - _o[index]) * 0.5;
            // SumVQi is a running total, so both moving averages below follow its trend rather
            // than single bars.
            SumVQi[index] = All.Cum(Vqi, index);

            ShortMaSumVQi[index] = All.Mov(index, SumVQi, ShMaPeriods, MovingAverageType.Simple);
            LongMaSumVQi[index] = All.Mov(index, SumVQi, LgMaPeriods, MovingAverageType.Simple);
        }
    }
}
