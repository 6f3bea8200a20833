/*
 * Computes an Inertia line from high and low prices. For each bar it takes a 10-bar simple
 * standard deviation of highs and another of lows. It uses If with Greater and Less tests against
 * the bar at index + 1 to split each deviation into rising and falling series. Each of those
 * series is smoothed with a 14-bar exponential All.Mov. The rising share of each pair becomes a
 * reading from 0 to 100 in Tmp, which is smoothed again with the user's Period and MAType.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Inertia
    /// </summary>
    [LevelLine(50, Color = OutputColor.LightGray, Style = LineStyle.Points)]
    [Indicator("Inertia", "{2F3D43C2-21D8-4022-85E6-3AD67FCC70F0}", Format = "Inertia (%Period%,%MAType%) = %Inertia%", IsOverlay = false,
    Description = @"
Inertia

Overview
    
The Inertia indicator was developed by Donald Dorsey and first appeared in the September 95 issue of Stocks &Commodities magazine.

Dorsey chose the name ""Inertia"" because of his interpretation of a trend. He claimed that a trend is the outward result of inertia; thus it takes more energy for a market to reverse direction than to continue in the same direction. Therefore, a trend is a measurement of market inertia. 

In physics, Inertia is defined in terms of mass and direction of motion. Using standard technical analysis, the direction of motion is easily defined. However, mass is not so easily defined.  Dorsey claimed that volatility may be the simplest and most accurate measurement of inertia. This theory led him to use the Relative Volatility Index (RVI) as the basis for a trend indicator. Inertia is a RVI smoothed by a linear regression indicator.

Interpretation

The Inertia indicator is relatively simple to interpret. If the Inertia indicator is above 50, positive inertia is indicated thereby defining the long-term trend as up while the indicator remains above 50. If the Inertia indicator is below 50, negative inertia is indicated thereby defining the long-term trend is down while the indicator remains below 50.
")]
    public class InertiaIndicator : Indicator
    {
        #region Fields
        // High and low series bound once in OnInitialize; nothing in this file reads a close.
        private IDataSeries _h;
        private IDataSeries _l;
        #endregion

        #region Parameters
        [Parameter("Smoothing Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }
        #endregion

        #region Index
        [Attributes.OutputAttribute("Inertia", Color = OutputColor.Teal, Thickness = 2)]
        public IIndicatorDataSeries Inertia { get; set; }

        // Intermediate series with no output attribute. They are stored per bar because All.Mov
        // averages their past values. H1 and L1 are fed by the Greater test, and H2 and L2 by the
        // Less test.
        public IIndicatorDataSeries StDevH1 { get; set; }
        public IIndicatorDataSeries StDevH2 { get; set; }
        public IIndicatorDataSeries StDevL1 { get; set; }
        public IIndicatorDataSeries StDevL2 { get; set; }
        public IIndicatorDataSeries Tmp { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            _h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
            _l = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            var high = _h[index];
            var low = _l[index];

            // The 10-bar deviation window and the 14-bar exponential averages are fixed. Only the
            // final smoothing uses Period and MAType.
            var highStdDev = All.StdDev(index, _h, 10, MovingAverageType.Simple);
            // The Greater and Less tests compare against the bar at index + 1. A high equal to
            // that bar's high passes neither test, so the 0.0 argument goes to both H series.
            StDevH1[index] = If(high.Greater(_h[index + 1]), highStdDev, 0.0);
            StDevH2[index] = If(high.Less(_h[index + 1]), highStdDev, 0.0);

            var lowStdDev = All.StdDev(index, _l, 10, MovingAverageType.Simple);
            StDevL1[index] = If(low.Greater(_l[index + 1]), lowStdDev, 0.0);
            StDevL2[index] = If(low.Less(_l[index + 1]), lowStdDev, 0.0);

            var stdH1 = All.Mov(index, StDevH1, 14, MovingAverageType.Exponential);
            var stdL1 = All.Mov(index, StDevL1, 14, MovingAverageType.Exponential);

            // Averages two rising shares, each computed as 100 * up / (up + down). For example,
            // high averages of 3 and 1 give 75, and low averages of 1 and 1 give 50, so Tmp is
            // 62.5, above the 50 level line.
            Tmp[index] = (
                ((100d * stdH1) / (stdH1 + All.Mov(index, StDevH2, 14, MovingAverageType.Exponential))) +
                ((100d * stdL1) / (stdL1 + All.Mov(index, StDevL2, 14, MovingAverageType.Exponential)))
                ) / 2;

            // Tmp is kept as a series so this smoothing can reach back Period bars.
            Inertia[index] = All.Mov(index, Tmp, Period, MAType);
        }
    }

}
