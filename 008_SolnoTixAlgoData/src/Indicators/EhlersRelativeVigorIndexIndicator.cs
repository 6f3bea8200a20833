/*
 * Computes the relative vigor oscillator and its signal line bar by bar from the close, open, high
 * and low prices. OnInitialize creates the four price series. OnCalculate runs once per index and
 * first derives close minus open and high minus low. It smooths each difference with a 1-2-2-1
 * weighted average, then divides the Period-length sum of the first by the Period-length sum of
 * the second. The signal line applies the same 1-2-2-1 weighting to the oscillator itself, reading
 * its earlier values through All.Ref, so each call relies on what earlier calls stored in the
 * intermediate series.
 */
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Ehlers Relative Vigor Index", "{a3e7c8f5-09d8-480a-956f-ca529be90fc7}", Format = @"Ehlers Relative Vigor Index (%Period%)
RVI = %Rvi%, Signal = %RviSignalLine%", IsOverlay = false, Description = @"
Ehlers Relative Vigor Index

Overview

The Relative Vigor Index (RVI) was described in the January 2002 edition of Technical Analysis of Stocks and Commodities magazine in an article titled, Something Old, Something New - Relative Vigor Index (RVI) by John Ehlers.

The RVI merges the older concepts of technical analysis with modern digital signal processing theory and filters to create a practical and useful indicator. 

The basic principle behind the RVI is simple - prices tend to close higher than they open in up-trending markets and close lower than they open in down-trending markets. The energy (vigor) of the move is thereby established by where the prices end up at the close.

The RVI is essentially based on the measure of the average difference between the close and open, normalized to the average daily trading range. 

The end result is a responsive oscillator with crisp turning points that is basically in phase with the cyclic component of market prices.

Interpretation

The Relative Vigor Index is a unique indicator. The basic method of interpreting the RVI is to use the crossovers of the RVI and the RVI Signal Line. A buy signal occurs when the RVI crosses above the RVI Signal Line and a sell signal occurs when the RVI crosses below the RVI Signal Line.

Implementation

The Periods input has been parameterized to allow the user full customization of this indicator.
    ")]
    public class EhlersRelativeVigorIndexIndicator : Indicator
    {
        // Raw price series, built once in OnInitialize and read at the current index on every
        // OnCalculate call.
        private IDataSeries _c;
        private IDataSeries _o;
        private IDataSeries _h;
        private IDataSeries _l;

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 10, MaxValue = 9999)]
        public int Period { get; set; }

        [Output("(RVI)", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Dash)]
        public IIndicatorDataSeries Rvi { get; set; }

        [Output("(RVI Signal Line)", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IIndicatorDataSeries RviSignalLine { get; set; }
        

        // Intermediate series: OnCalculate writes each one at the current index before later steps
        // read it back at offsets through All.Ref.
        public IIndicatorDataSeries DiffCO { get; set; }
        public IIndicatorDataSeries DiffHL { get; set; }
        public IIndicatorDataSeries Value1 { get; set; }
        public IIndicatorDataSeries Value2 { get; set; }
        public IIndicatorDataSeries Rvi2 { get; set; }

        protected override void OnInitialize()
        {
            _c = CreateSeries(DataSeriesType.Close);
            _o = CreateSeries(DataSeriesType.Open);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        // Value1 and Value2 weight offsets 0, -1, -2 and -3 by 1, 2, 2 and 1, then divide by 6.
        // With DiffCO values 1, 2, 3 and 4 at those offsets, Value1 is (1+4+6+4)/6 = 2.5. Rvi2
        // stores Rvi doubled, so the signal line can read the doubled middle terms and apply the
        // same 1-2-2-1 weights to Rvi.
        protected override void OnCalculate(int index)
        {
            // Calculate Diff Close Open
            DiffCO[index] = _c[index] - _o[index];
            // Calculate Diff High Low
            DiffHL[index] = _h[index] - _l[index];
            // Calculate Value1
            Value1[index] = (DiffCO[index] + 2 * All.Ref(DiffCO, index, -1) + 2 * All.Ref(DiffCO, index, -2) + All.Ref(DiffCO, index, -3)) / 6;
            // Calculate Value2
            Value2[index] = (DiffHL[index] + 2 * All.Ref(DiffHL, index, -1) + 2 * All.Ref(DiffHL, index, -2) + All.Ref(DiffHL, index, -3)) / 6;
            // Calculate Rvi (Relative Vigor Index)
            double sumVal2 = All.Sum(Value2, index, Period);
            // A zero sum of Value2, as on a run of bars with no high-low range, would make the
            // division below infinite or NaN, so 0.0001 is used as the divisor in that case.
            double rValue1 = sumVal2.Equal(0) == 1 ? .0001 : sumVal2;
            // Ratio of the two Period sums: if Value1 sums to 3 and Value2 sums to 12 over the
            // window, Rvi is 0.25.
            Rvi[index] = All.Sum(Value1, index, Period) / rValue1;
            // Calculate Rvi2
            Rvi2[index] = Rvi[index] * 2;
            // Calculate Rvi Signal Line
            RviSignalLine[index] = (Rvi[index] + All.Ref(Rvi2, index, -1) + All.Ref(Rvi2, index, -2) + All.Ref(Rvi, index, -3)) / 6;
        }
    }
}
