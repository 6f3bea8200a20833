/*
 * Computes an awesome-oscillator style histogram from one price series: the short simple moving
 * average minus the long one, plus a simple moving average of that difference as a signal line.
 * OnInitialize builds the price series once. OnCalculate then stores the internal AO series first,
 * because both the signal line and the red histogram read AO back. The green histogram carries
 * every value, while the red one keeps a value only where it is below the stored AO at index + 1
 * and is NaN elsewhere.
 */
namespace SolnoTix.Algo.Indicators
{
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// Chaos Awesome Oscillator
    /// </summary>
    [Indicator(
        "Chaos Awesome Oscillator",
        "{BE8FBDEF-7AE5-41F1-BA8D-0544B6F7E63B}",
        IsOverlay = false,
        Format = "Chaos AO (%Prc%,%ShortMAPer%,%LongMAPer%,%SignalMAPer%)\nAO = %AOGreen%, AO-Signal = %SL%",
        Description = @"
Chaos Awesome Oscillator

Overview

The Chaos Awesome Oscillator is discussed by Bill M. Williams, PhD in his ""Trading Chaos"" book(s).

Interpretation

Bill Williams' ""Trading Chaos"" book(s) describe some basic (and advanced) concepts for trading using the Chaos Awesome Oscillator as part of a larger, more inclusive Chaos-based trading methodology. 

For a full, detailed description of Bill Williams' Chaos trading methods, please refer to:

""Trading Chaos: Applying Expert Techniques to Maximize Your Profits"" by Bill M. Williams, PhD (1995)

""New Trading Dimensions: How to Profit from Chaos in Stocks, Bonds, and Commodities"" by Bill M. Williams, PhD (1998)

""Trading Chaos: Maximize Profits with Proven Technical Techniques"" by Bill M. Williams, PhD (2004)
")]
    [LevelLine(0, Style=LineStyle.Dash, Color=OutputColor.Black)]
    public class ChaosAwesomeOscillatorIndicator : Indicator
    {
        /// <summary>
        /// Price series built from Prc in OnInitialize; both moving averages read it.
        /// </summary>
        private IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
        public DataSeriesType Prc { get; set; }

        [Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 5, IsReadOnly = true)]
        public int ShortMAPer { get; set; }

        [Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 34, IsReadOnly = true)]
        public int LongMAPer { get; set; }

        [Parameter("Signal MA Periods", ParameterType.Integer, DefaultValue = 5, IsReadOnly = true)]
        public int SignalMAPer { get; set; }

        [Output("(AO-Green)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries AOGreen { get; set; }

        [Output("(AO-Red)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries AORed { get; set; }

        [Output("(AO-Signal Line)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries SL { get; set; }

        /// <summary>
        /// Holds the raw oscillator values. It has no Output attribute, and it serves as the input
        /// for the signal average and the red comparison.
        /// </summary>
        public IIndicatorDataSeries AO { get; set; }


        protected override void OnInitialize()
        {
            _price = CreateSeries(this.Prc);
        }

        protected override void OnCalculate(int index)
        {
            // With the defaults 5 and 34, a 5-bar mean of 101.2 and a 34-bar mean of 100.0 give AO
            // = 1.2.
            var curAO = Indicators.Mov(index, _price, this.ShortMAPer, MovingAverageType.Simple) - Indicators.Mov(index, _price, this.LongMAPer, MovingAverageType.Simple);
            AO[index] = curAO;
            // Runs after AO[index] is stored, so the 5-bar signal average includes the current
            // oscillator value.
            SL[index] = Indicators.Mov(index, AO, SignalMAPer, MovingAverageType.Simple);
            AOGreen[index] = curAO;
            // Uses strict less-than, so a value equal to AO at index + 1 yields NaN.
            AORed[index] = curAO < AO[index + 1] ? curAO : double.NaN;
        }
    }
}
