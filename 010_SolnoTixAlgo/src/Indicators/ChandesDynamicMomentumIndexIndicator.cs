/*
 * Computes a momentum index whose smoothing length shrinks or grows with price volatility, or
 * plots that length itself. For each index, OnCalculate takes the standard deviation of price and
 * divides it by a moving average of that deviation series. It then divides DmiPeriods by the ratio
 * and clips the result to DmiLowerLimit..DmiUpperLimit. The clipped length is kept in Td and is
 * either plotted directly or handed to ComputeDMIndex. ComputeDMIndex splits each price change
 * into up and down parts, smooths each part with Wilders at that length and turns their ratio into
 * the plotted value. The working series Stdev, Tmp1, Tmp2, Wilder1 and Wilder2 carry state from
 * one index to the next.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Chande's Dynamic Momentum Index", "{91D41347-65E5-4C0A-93E7-0FF62A6C8E70}"
        , Format = @"Chande's DMI (%PriceType%,%stdevPeriods%,%stdevmaper%,%StdevMaType%,%DmiPeriods%,%DmiLowerLimit%/%DmiUpperLimit%)
%Mode% = %IndicatorPlot%"
        , IsOverlay = false
        , Description = @"
Chande's Dynamic Momentum Index

Overview

The Dynamic Momentum Index (DMI) was developed by Tushar Chande and Stanley Kroll.  The indicator is described in detail in their book ""The New Technical Trader""

Interpretation

Chande's DMI is very similar to Welles Wilder’s Relative Strength Index (RSI), however, there is one very important difference. Unlike the RSI which uses a fixed number of periods, the Dynamic Momentum Index uses a variable amount of periods as market volatility changes. The number of periods the DMI uses decreases as market volatility increases thereby allowing the indicator to be more responsive to price changes.

The Dynamic Momentum Index can be interpreted in much the same way was as the more traditional RSI as an overbought and oversold indicator. Readings above 70 are considered to be overbought while readings under 30 are considered to be oversold.

Implementation

Every input required to calculate this indicator has been parameterized to allow the user full customization of this indicator. This includes the price, standard deviation periods, MA of standard deviation periods, MA of standard deviation type, the DMI periods as well as the upper and lower bounds for the DMI periods that determine the range the dynamic periods can fluctuate between.

The DMI indicator has 2 indicator plots available. The default display is the Dynamic Momentum Index indicator itself. The secondary display plot is the dynamic periods. This allows the user to see what periods length is being used for any given bar loaded in the chart.
	
")]
    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(50, Style = LineStyle.Dash, Color = OutputColor.Grey)]
    [LevelLine(70, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class ChandesDynamicMomentumIndexIndicator : Indicator
    {
        // Window of the standard deviation on price; the deviation call always passes a simple
        // average, whatever StdevMaType says.
        [Parameter("Standard Deviation Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
        public int StdevPeriods
        {
            get;
            set;
        }

        // Length of the average of Stdev that the current deviation is compared against.
        [Parameter("MA of Standard Deviation Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int StdeVmaper
        {
            get;
            set;
        }

        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close, IsReadOnly = true)]
        public DataSeriesType PriceType
        {
            get;
            set;
        }

        // Applies only to the average of Stdev, not to the deviation itself.
        [Parameter("MA of Standard Deviation Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType StdevMaType
        {
            get;
            set;
        }

        [Parameter("Dynamic Momentum Index Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int DmiPeriods
        {
            get;
            set;
        }

        // Nothing ties the two bounds together. If the lower bound exceeds the upper, the clip in
        // OnCalculate yields the lower bound, because Math.Max is applied last.
        [Parameter("Dynamic Periods Lower Bounds", ParameterType.Integer, DefaultValue = 3)]
        public int DmiLowerLimit
        {
            get;
            set;
        }

        [Parameter("Dynamic Periods Upper Bounds", ParameterType.Integer, DefaultValue = 30)]
        public int DmiUpperLimit
        {
            get;
            set;
        }

        // Chooses whether IndicatorPlot shows the momentum index or the clipped period length.
        [Parameter("Display DMI or Periods Length", ParameterType.Enumeration, DefaultValue = ChandesDynamicMomentumIndexIndicatorMode.DynamicMomentumIndex, IsReadOnly = true)]
        public ChandesDynamicMomentumIndexIndicatorMode Mode
        {
            get;
            set;
        }

        [Output("DMI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries IndicatorPlot
        {
            get;
            set;
        }

        // Stdev must be filled at index before the average over it is read in OnCalculate.
        public IIndicatorDataSeries Stdev
        {
            get;
            set;
        }

        // Tmp1 and Tmp2 hold the up and down parts of each price change; Wilder1 and Wilder2
        // receive their Wilders smoothing.
        public IIndicatorDataSeries Tmp1
        {
            get;
            set;
        }

        public IIndicatorDataSeries Tmp2
        {
            get;
            set;
        }

        public IIndicatorDataSeries Wilder1
        {
            get;
            set;
        }

        public IIndicatorDataSeries Wilder2
        {
            get;
            set;
        }

        // Keeps the clipped length for every index, whichever Mode is chosen.
        public IIndicatorDataSeries Td
        {
            get;
            set;
        }

        IDataSeries price;

        protected override void OnInitialize ()
        {
            price = CreateSeries (PriceType);
        }

        protected override void OnCalculate (int index)
        {
            Stdev [index] = Indicators.StdDev (index, price, StdevPeriods, MovingAverageType.Simple);
            // A ratio above 1 means the current deviation is above its average, which shortens the
            // period computed next.
            double sdratio = MathUtility.Div (Stdev [index], Indicators.Mov (index, Stdev, StdeVmaper, StdevMaType));
            // Example: DmiPeriods 14 with a ratio of 2 gives 7, and with a ratio of 0.5 gives 28.
            double td = MathUtility.Int (MathUtility.Div (DmiPeriods, sdratio));
	
	        // Clip to range of sane values
            td = Math.Max (Math.Min (td, DmiUpperLimit), DmiLowerLimit);
            // Example of the clip above: 14 / 0.4 = 35 becomes 30 with the default bounds.
            // Math.Min and Math.Max return NaN for a NaN argument, so an undefined length passes
            // the clip unchanged and is stored as NaN.
            Td [index] = td;

            // In this mode the method returns before ComputeDMIndex, so Tmp1, Tmp2, Wilder1 and
            // Wilder2 are not updated for this index.
            if (Mode == ChandesDynamicMomentumIndexIndicatorMode.DynamicPeriodsLength)
            {
                IndicatorPlot[index] = td;
                return;
            }

            IndicatorPlot [index] = ComputeDMIndex (index, td);
        }

        double ComputeDMIndex (int index, double td)
        {
            // Change from the price at index + 1 to the price at index.
            double udd = price [index] - price [index + 1];

            // Both parts are written before the NaN check, so the working series stay filled even
            // when no length is available.
            Tmp1 [index] = udd.Greater (0).ToBool () ? udd : 0;
            Tmp2 [index] = udd.Less (0).ToBool () ? Math.Abs (udd) : 0;

            if (Double.IsNaN (td))
            {
                return Double.NaN;
            }

            // Wilders takes an integer length; the cast truncates the already clipped value.
            int p = (int)td;
            Indicators.Wilders (index, Tmp1, Wilder1, p);
            Indicators.Wilders (index, Tmp2, Wilder2, p);
            double rs = MathUtility.Div (Wilder1 [index], Wilder2 [index]);

            // Example: smoothed up 3 and down 1 give rs = 3 and 100 - 100 / 4 = 75; equal parts
            // give 50.
            return 100 - MathUtility.Div (100, 1 + rs);
        }
    }
}
