using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{

    /// <summary>
    /// Plots the awesome oscillator as two overlapping histograms plus a dotted signal line, drawn
    /// around a zero level line.
    /// </summary>
    [Indicator("Chaos Awesome Oscillator", "{BE8FBDEF-7AE5-41F1-BA8D-0544B6F7E63B}",
        Format = "Chaos AO (%Prc%,%ShortMAPer%,%LongMAPer%,%SignalMAPer%)\n" +
                 "AO = %AOGreen%, AO-Signal = %SL%",
        IsOverlay = false,
        Description =
            "\nChaos Awesome Oscillator\n"+
            "\n"+
            "Overview\n"+
            "\n"+
            "The Chaos Awesome Oscillator is discussed by Bill M. Williams, PhD in his \"Trading Chaos\" book(s).\n"+
            "\n"+
            "Interpretation\n"+
            "\n"+
            "Bill Williams' \"Trading Chaos\" book(s) describe some basic (and advanced) concepts for trading using "+
            "the Chaos Awesome Oscillator as part of a larger, more inclusive Chaos-based trading methodology. \n"+
            "\n"+
            "For a full, detailed description of Bill Williams' Chaos trading methods, please refer to:\n"+
            "\n"+
            "\"Trading Chaos: Applying Expert Techniques to Maximize Your Profits\" by Bill M. Williams, PhD (1995)\n"+
            "\n"+
            "\"New Trading Dimensions: How to Profit from Chaos in Stocks, Bonds, and Commodities\" by Bill M. Williams, PhD (1998)\n"+
            "\n"+
            "\"Trading Chaos: Maximize Profits with Proven Technical Techniques\" by Bill M. Williams, PhD (2004)\n")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dot)]
    public class ChaosAwesomeOscillatorIndicator : Indicator
    {
        #region Private Variables

        private IDataSeries _price;

        #endregion

        #region Indicator Parameters

        /// <summary>
        /// Property that holds the Prc.
        /// </summary>
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
        public DataSeriesType Prc { get; set; }

        /// <summary>
        /// Property that holds the short MA periods.
        /// </summary>
        [Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 5, IsReadOnly = true)]
        public int ShortMAPer { get; set; }

        /// <summary>
        /// Property that holds the long MA periods.
        /// </summary>
        [Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 34, IsReadOnly = true)]
        public int LongMAPer { get; set; }

        /// <summary>
        /// Property that holds the signal MA periods.
        /// </summary>
        [Parameter("Signal MA Periods", ParameterType.Integer, DefaultValue = 5, IsReadOnly = true)]
        public int SignalMAPer { get; set; }

        #endregion

        #region Indicator Outputs

        /// <summary>
        /// Property that holds the AO.
        /// </summary>
        [Output("(AO-Green)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.DeepSkyBlue)]
        public IIndicatorDataSeries AOGreen { get; set; }

        /// <summary>
        /// Property that holds the AO.
        /// </summary>
        [Output("(AO-Red)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries AORed { get; set; }

        /// <summary>
        /// Property that holds the SL.
        /// </summary>
        [Output("(AO-Signal Line)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries SL { get; set; }

        /// <summary>
        /// Unplotted full AO series; it has no Output attribute, so it only exists so that the
        /// signal average and the previous-bar comparison can read past AO values.
        /// </summary>
        public IIndicatorDataSeries AO { get; set; }

        #endregion

        /// <summary>
        /// Builds the price series once, from the selected data series type, before any bar is
        /// calculated.
        /// </summary>
        protected override void OnInitialize()
        {
            _price = CreateSeries(Prc);
        }

        protected override void OnCalculate(int index)
        {
            //Bar Median Price = (High+Low)/2
            //5-period Simple Moving Average of Bar Median Price 
            //34-period Simple Moving Average of Bar Median Price 
            //AO = 5-period Simple Moving Average - 34-period Simple Moving Average

            double ao = Indicators.Mov(index, _price, ShortMAPer, MovingAverageType.Simple) - Indicators.Mov(index, _price, LongMAPer, MovingAverageType.Simple);
            // AO must be written before the signal line is computed, because the signal moving
            // average reads AO up to and including this bar.
            AO[index] = ao;
            SL[index] = Indicators.Mov(index, AO, SignalMAPer, MovingAverageType.Simple);
            // Green always carries the full value; red is drawn over it only on falling bars, so a
            // bar with no red value shows as green.
            AOGreen[index] = ao;
            // Red where AO fell from the previous bar, NaN otherwise so that nothing is plotted.
            // With a previous AO of 0.8 and a current AO of 0.5, red is 0.5; with a current AO of
            // 0.9, red is NaN.
            AORed[index] = ao < AnalysisTools.Ref(AO, index, -1) ? ao : double.NaN;
        }
    }
}
