/*
 * Measures whether volatility comes mostly on rising or on falling bars, and smooths the result
 * into a line read against the 50 level. Each bar takes a 10-bar simple standard deviation of
 * highs and of lows, and files each under up or down depending on the move from the previous bar.
 * Each bucket is averaged with a 14-bar exponential average and turned into a percentage share for
 * the up side. The mean of the high and low shares is then smoothed with the user's Period and
 * MAType.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Inertia", 
        "{2F3D43C2-21D8-4022-85E6-3AD67FCC70F0}", 
        Format = "Inertia (%Period%,%MAType%) = %Inertia%", 
        IsOverlay = false,
        Description = @"
Inertia

Overview
    
The Inertia indicator was developed by Donald Dorsey and first appeared in the September 95 issue of Stocks &Commodities magazine.

Dorsey chose the name ""Inertia"" because of his interpretation of a trend. He claimed that a trend is the outward result of inertia; thus it takes more energy for a market to reverse direction than to continue in the same direction. Therefore, a trend is a measurement of market inertia. 

In physics, Inertia is defined in terms of mass and direction of motion. Using standard technical analysis, the direction of motion is easily defined. However, mass is not so easily defined.  Dorsey claimed that volatility may be the simplest and most accurate measurement of inertia. This theory led him to use the Relative Volatility Index (RVI) as the basis for a trend indicator. Inertia is a RVI smoothed by a linear regression indicator.

Interpretation

The Inertia indicator is relatively simple to interpret. If the Inertia indicator is above 50, positive inertia is indicated thereby defining the long-term trend as up while the indicator remains above 50. If the Inertia indicator is below 50, negative inertia is indicated thereby defining the long-term trend is down while the indicator remains below 50.
")]
    [LevelLine(50, Style = LineStyle.Dash, Color = OutputColor.Grey)]
    public class InertiaIndicator : Indicator
    {
        // ReSharper disable UnusedAutoPropertyAccessor.Global

        [Parameter("Smoothing Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }
        [Parameter("Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        [Output("Inertia", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Inertia { get; set; }

        public IIndicatorDataSeries StDevH1 { get; set; }
        public IIndicatorDataSeries StDevH2 { get; set; }
        public IIndicatorDataSeries StDevL1 { get; set; }
        public IIndicatorDataSeries StDevL2 { get; set; }
        public IIndicatorDataSeries Tmp { get; set; }

        // ReSharper restore UnusedAutoPropertyAccessor.Global

        private IDataSeries _h; 
        private IDataSeries _l;

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            var high = _h[index];
            var low = _l[index];
            // StDevH1 gets the deviation only when the high rose compared with the previous bar,
            // and StDevH2 only when it fell. An unchanged high puts 0 in both, so that bar adds to
            // neither side; the lows below follow the same rule.
            var stDev = All.StdDev(index, _h, 10, MovingAverageType.Simple);
            StDevH1[index] = If(LogicalExtension.Greater(high, _h[index + 1]), stDev, 0);
            StDevH2[index] = If(LogicalExtension.Less(high, _h[index + 1]), stDev, 0);
            var stDev2 = All.StdDev(index, _l, 10, MovingAverageType.Simple);
            StDevL1[index] = If(LogicalExtension.Greater(low, _l[index + 1]), stDev2, 0);
            StDevL2[index] = If(LogicalExtension.Less(low, _l[index + 1]), stDev2, 0);
            var movStDevH1 = All.Mov(index, StDevH1, 14, MovingAverageType.Exponential);
            var movStDevL1 = All.Mov(index, StDevL1, 14, MovingAverageType.Exponential);
            // Each half is the up share as a percentage. For example, averages of 3 up and 1 down
            // for highs give 75, and 1 and 1 for lows give 50, so Tmp is 62.5. If both averages on
            // one side are 0, the division is 0/0 and yields NaN.
            Tmp[index] =
                (100*movStDevH1/
                 (movStDevH1 + All.Mov(index, StDevH2, 14, MovingAverageType.Exponential)) +
                 100*movStDevL1/
                 (movStDevL1 + All.Mov(index, StDevL2, 14, MovingAverageType.Exponential)))/
                2;
            // Tmp has to be filled at index before this smoothing reads it, because the final
            // average runs over the Tmp series.
            Inertia[index] = All.Mov(index, Tmp, Period, MAType);
        }
    }
}
