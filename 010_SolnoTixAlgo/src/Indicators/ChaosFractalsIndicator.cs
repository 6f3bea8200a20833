/*
 * Marks swing highs and lows over five-bar windows of the high and low series. UpFractal and
 * DownFractal hold the value AnalysisTools.ValueWhen returns for a bar where the price at offset
 * -2 beats the four prices around it. DisplayUpFractal and DisplayDownFractal instead test a
 * window centred on the current index, and hold that bar's own price or NaN. High3Series and
 * Low3Series store the offset -2 prices and are passed to ValueWhen as its data series, so each
 * must be written before the ValueWhen call on the same index.
 */
namespace SolnoTix.Algo.Indicators
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// Chaos Fractals Indicator
    /// Originally developed by Bill M. Williams, PhD - 1995
    /// According to Williams, an 'up fractal' is defined as
    ///    -a middle bar with two lower highs on each side of it. 
    /// A 'down fractal' is defined as 
    ///    -a middle bar with two higher lows on each side of it.
    /// </summary>
    [Indicator(
        "Chaos Fractals",
        "{1EE93CD0-F49E-4547-B10B-CEB33C8BF59E}",
        IsOverlay = true,
        Format = @"Chaos Up-Fractal = %UpFractal%
Chaos Down-Fractal = %DownFractal%",
        Description = @"
Chaos Fractals

Overview

The concept of Fractals was discussed by Bill M. Williams, PhD in his book ""Trading with Chaos"".

According to Williams, an ""up fractal"" is defined as a middle bar with two lower highs on each side of it. A ""down fractal"" is defined as a middle bar with two higher lows on each side of it.

Interpretation

Bill Williams' book ""Trading Chaos"" described some basic (and advanced) concepts for trading using fractals as part of a larger, more inclusive Chaos-based trading methodology. 

One simple method of utilizing fractals to initiate trades is to take trade based on the direction of a price breakout above/below the most recent fractal. If price breaks above the most recent UpFractal - enter long; If price breaks below the most recent DownFractal - enter short. Protective stops should be placed below the lowest low of the most recent Down Fractal or 2nd most recent DownFractal for long trades and above the highest high of the most recent UpFractal or 2nd most recent UpFractal for short trades.

For a full, detailed description of Bill Williams' Chaos trading methods, please refer to ""Trading Chaos: Applying Expert Techniques to Maximize Your Profits"" by Bill M. Williams, PhD (Wiley - 1995)
")]
    public class ChaosFractalsIndicator : Indicator
    {
        // High prices; every up-fractal test compares values of this series only.
        private IDataSeries _hSeries;
        // Low prices; every down-fractal test compares values of this series only.
        private IDataSeries _lSeries;

        [Output("Up Fractal", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries UpFractal { get; set; }

        [Output("Down Fractal", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries DownFractal { get; set; }

        [Output("HHV of Up Fractal", Style = LineStyle.Points, Thickness = 3, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries DisplayUpFractal { get; set; }

        [Output("LLV of Down Fractal", Style = LineStyle.Points, Thickness = 3, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries DisplayDownFractal { get; set; }

        // Internal series with no Output attribute. Each index gets the high at offset -2, which
        // ValueWhen reads.
        public IIndicatorDataSeries High3Series { get; set; }
        public IIndicatorDataSeries Low3Series { get; set; }


        protected override void OnInitialize()
        {
            _hSeries = CreateSeries(DataSeriesType.High);
            _lSeries = CreateSeries(DataSeriesType.Low);
        }
        protected override void OnCalculate(int index)
        {
            // Written before UpFractal so that the value at this index is present when ValueWhen
            // reads High3Series.
            High3Series[index] = AnalysisTools.Ref(_hSeries, index, -2);
            // The predicate needs the high at offset -2 to be strictly greater than the highs at
            // -4, -3, -1 and 0. Highs 10, 11, 13, 12, 11 qualify with 13, but 10, 13, 13, 12, 11
            // do not, because a tie fails.
            UpFractal[index] = AnalysisTools.ValueWhen(High3Series, index, 1, barIndex => AnalysisTools.Ref(_hSeries, barIndex, -2) > AnalysisTools.Ref(_hSeries, barIndex, -4) && 
                                                                                 AnalysisTools.Ref(_hSeries, barIndex, -2) > AnalysisTools.Ref(_hSeries, barIndex, -3) && 
                                                                                 AnalysisTools.Ref(_hSeries, barIndex, -2) > AnalysisTools.Ref(_hSeries, barIndex, -1) && 
                                                                                 AnalysisTools.Ref(_hSeries, barIndex, -2) > _hSeries[barIndex]);

            // Written before DownFractal for the same reason as High3Series above.
            Low3Series[index] = AnalysisTools.Ref(_lSeries, index, -2);
            // Mirror of the up test, using strict less-than on lows: lows 9, 8, 6, 7, 8 qualify
            // with 6.
            DownFractal[index] = AnalysisTools.ValueWhen(Low3Series, index, 1, barIndex => AnalysisTools.Ref(_lSeries, barIndex, -2) < AnalysisTools.Ref(_lSeries, barIndex, -4) && 
                                                                                 AnalysisTools.Ref(_lSeries, barIndex, -2) < AnalysisTools.Ref(_lSeries, barIndex, -3) && 
                                                                                 AnalysisTools.Ref(_lSeries, barIndex, -2) < AnalysisTools.Ref(_lSeries, barIndex, -1) && 
                                                                                 AnalysisTools.Ref(_lSeries, barIndex, -2) < _lSeries[barIndex]);
            
            // Compares the high at index with the highs at offsets -2, -1, 1 and 2, so the marker
            // sits on the middle bar of the window itself rather than two bars away. If any
            // comparison fails, the output is NaN.
            DisplayUpFractal[index] = _hSeries[index] > AnalysisTools.Ref(_hSeries, index, -2) && 
                                      _hSeries[index] > AnalysisTools.Ref(_hSeries, index, -1) && 
                                      _hSeries[index] > AnalysisTools.Ref(_hSeries, index, 1) && 
                                      _hSeries[index] > AnalysisTools.Ref(_hSeries, index, 2) ? _hSeries[index] : double.NaN;

            // Uses the same centred window on lows; a low equal to any neighbour gives NaN.
            DisplayDownFractal[index] = _lSeries[index] < AnalysisTools.Ref(_lSeries, index, -2) && 
                                        _lSeries[index] < AnalysisTools.Ref(_lSeries, index, -1) && 
                                        _lSeries[index] < AnalysisTools.Ref(_lSeries, index, 1) && 
                                        _lSeries[index] < AnalysisTools.Ref(_lSeries, index, 2) ? _lSeries[index] : double.NaN;
        }
    }
}
