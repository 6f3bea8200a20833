/*
 * Finds Bill Williams fractals in the bar highs and lows. Each bar checks whether the bar two back
 * is a strict peak (or trough) among five consecutive bars. When it is, that extreme is copied
 * into UpFractal or DownFractal, and the value is carried forward until a newer fractal appears.
 * The Display outputs test the same five-bar shape but centred on the current bar, so they mark
 * the peak or trough bar itself rather than the bar where it is confirmed. OnInitialize must run
 * first, because it creates the high and low series that every calculation reads.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    // IsOverlay is true here, unlike the oscillators beside it, because all four outputs are raw
    // high or low prices and share the price scale.
    [Indicator("Chaos Fractals", "{1EE93CD0-F49E-4547-B10B-CEB33C8BF59E}",
        Format = "Chaos Up-Fractal = %UpFractal%\n" +
                    "Chaos Down-Fractal = %DownFractal%",
        IsOverlay = true,
        Description =
            "\nChaos Fractals\n"+
            "\n"+
            "Overview\n"+
            "\n"+
            "The concept of Fractals was discussed by Bill M. Williams, PhD in his book \"Trading with Chaos\".\n"+
            "\n"+
            "According to Williams, an \"up fractal\" is defined as a middle bar with two lower highs on each side of it. A \"down fractal\" is defined as a middle bar with two higher lows on each side of it.\n"+
            "\n"+
            "Interpretation\n"+
            "\n"+
            "Bill Williams' book \"Trading Chaos\" described some basic (and advanced) concepts for trading using fractals as part of a larger, more inclusive Chaos-based trading methodology. \n"+
            "\n"+
            "One simple method of utilizing fractals to initiate trades is to take trade based on the direction of a price breakout above/below the most recent fractal. If price breaks above the most recent UpFractal - enter long; If price breaks below the most recent DownFractal - enter short. Protective stops should be placed below the lowest low of the most recent Down Fractal or 2nd most recent DownFractal for long trades and above the highest high of the most recent UpFractal or 2nd most recent UpFractal for short trades.\n"+
                 "\n"+
            "For a full, detailed description of Bill Williams' Chaos trading methods, please refer to \"Trading Chaos: Applying Expert Techniques to Maximize Your Profits\" by Bill M. Williams, PhD (Wiley - 1995)\n")]
    public class ChaosFractalsIndicator : Indicator
    {
        #region Properties

        /// <summary>
        /// Property that holds the UpFractal.
        /// </summary>
        [Output("Up Fractal", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries UpFractal { get; set; }

        /// <summary>
        /// Property that holds the Down Fractal.
        /// </summary>
        [Output("Down Fractal", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries DownFractal { get; set; }

        /// <summary>
        /// Property that holds the DisplayUp Fractal.
        /// </summary>
        [Output("HHV of Up Fractal", Style = LineStyle.Points, Thickness = 3, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries DisplayUpFractal { get; set; }

        /// <summary>
        /// Property that holds the DisplayDown Fractal.
        /// </summary>
        [Output("LLV of Down Fractal", Style = LineStyle.Points, Thickness = 3, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries DisplayDownFractal { get; set; }

        /// <summary>
        /// Property that holds the High3.
        /// </summary>
        public IIndicatorDataSeries High3Series { get; set; }

        /// <summary>
        /// Property that holds the Low3.
        /// </summary>
        public IIndicatorDataSeries Low3Series { get; set; }

        #endregion

        #region Private Variables
        
        // Created once in OnInitialize and then read by index on every OnCalculate call. Null
        // until initialisation.
        private IDataSeries _hSeries;
        private IDataSeries _lSeries;

        #endregion

        /// <summary>
        /// Indicator initialize.
        /// </summary>
        protected override void OnInitialize()
        {
            // Both raw series have to exist before the first OnCalculate, since every output
            // formula dereferences them.
            _hSeries = CreateSeries(DataSeriesType.High);
            _lSeries = CreateSeries(DataSeriesType.Low);
        }

        /// <summary>
        /// Called when [calculate].
        /// </summary>
        /// <param name="index">The index.</param>
        protected override void OnCalculate(int index)
        {
            // Stores the high from two bars back, which is the middle of the five-bar window
            // tested below. Whatever ValueWhen picks from this series is therefore the fractal's
            // peak high.
            High3Series[index] = AnalysisTools.Ref(_hSeries, index, -2);
            // The predicate needs the middle high (offset -2) to be strictly above the highs at
            // -4, -3, -1 and the current bar, so equal highs never form a fractal. Example: highs
            // 10, 11, 13, 12, 11 at bars 0 to 4 make the test pass at bar 4, where High3Series is
            // 13. UpFractal then stays 13 from bar 4 until a later bar passes the test.
            UpFractal[index] = AnalysisTools.ValueWhen(High3Series, index, 1,
                                                        barIndex => AnalysisTools.Ref(_hSeries, barIndex, -2) > AnalysisTools.Ref(_hSeries, barIndex, -4) &&
                                                                    AnalysisTools.Ref(_hSeries, barIndex, -2) > AnalysisTools.Ref(_hSeries, barIndex, -3) &&
                                                                    AnalysisTools.Ref(_hSeries, barIndex, -2) > AnalysisTools.Ref(_hSeries, barIndex, -1) &&
                                                                    AnalysisTools.Ref(_hSeries, barIndex, -2) > _hSeries[barIndex]);

            // The low-side twin of High3Series: the low two bars back, which is the candidate
            // trough.
            Low3Series[index] = AnalysisTools.Ref(_lSeries, index, -2);
            // This mirrors the up-fractal test with strict less-than. The middle low must lie
            // below the four surrounding lows, and the latest such low is carried forward in the
            // same way.
            DownFractal[index] = AnalysisTools.ValueWhen(Low3Series, index, 1,
                                                        barIndex => AnalysisTools.Ref(_lSeries, barIndex, -2) < AnalysisTools.Ref(_lSeries, barIndex, -4) &&
                                                                    AnalysisTools.Ref(_lSeries, barIndex, -2) < AnalysisTools.Ref(_lSeries, barIndex, -3) &&
                                                                    AnalysisTools.Ref(_lSeries, barIndex, -2) < AnalysisTools.Ref(_lSeries, barIndex, -1) &&
                                                                    AnalysisTools.Ref(_lSeries, barIndex, -2) < _lSeries[barIndex]);

            // This compares the current high with two bars on each side, including the later bars
            // +1 and +2. A qualifying value is plotted on the peak bar itself, two bars earlier
            // than UpFractal confirms it, and every other bar gets NaN so that no point is drawn.
            DisplayUpFractal[index] = _hSeries[index] > AnalysisTools.Ref(_hSeries, index, -2) &&
                                        _hSeries[index] > AnalysisTools.Ref(_hSeries, index, -1) &&
                                        _hSeries[index] > AnalysisTools.Ref(_hSeries, index, +1) &&
                                        _hSeries[index] > AnalysisTools.Ref(_hSeries, index, +2) ? _hSeries[index] : double.NaN;

            // The same centred five-bar test for troughs, plotting the low on the trough bar and
            // NaN on every other bar.
            DisplayDownFractal[index] = _lSeries[index] < AnalysisTools.Ref(_lSeries, index, -2) &&
                                        _lSeries[index] < AnalysisTools.Ref(_lSeries, index, -1) &&
                                        _lSeries[index] < AnalysisTools.Ref(_lSeries, index, +1) &&
                                        _lSeries[index] < AnalysisTools.Ref(_lSeries, index, +2) ? _lSeries[index] : double.NaN;
        }
    }
}
