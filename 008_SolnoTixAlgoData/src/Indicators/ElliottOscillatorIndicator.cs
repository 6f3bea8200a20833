/*
 * Produces an oscillator equal to a short moving average minus a long moving average of one price
 * series, the typical price by default. OnInitialize creates that series once. OnCalculate
 * evaluates both averages through All.Mov at the same index with the same MAType and stores their
 * difference. Values above the zero level line mean the short average is the higher one.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using System;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    // The Format placeholders use the property names PriceType, ShortMA, LongMA, MAType and
    // EllOsc, so renaming any of those properties needs a matching edit here.
    [Indicator("Elliott Oscillator", "{EDFD0B88-5404-4DFB-9A77-FD18A8C839EB}", Format = "Elliott Osc. (%PriceType%,%ShortMA%,%LongMA%,%MAType%) = %EllOsc%", IsOverlay = false, Description = @"
Elliott Oscillator

Overview

Elliott Wave Theory is named after Ralph Nelson Elliott. It was inspired by the Dow Theory and by observations found throughout nature; Fibonacci numbers provide the mathematical foundation. Each of the cycles defined by Elliott is comprised of a total wave count that falls within the Fibonacci number sequence. From this information, Elliott concluded that the movements of the financial markets could be predicted by identifying this naturally repetitive series of waves.

After Elliott's passing, much research and advancement was done on Elliott Wave Theory during the 1950's - 1970's by Hamilton Bolton, Robert Prechter, and A.J. Frost. However, the basic concepts of Elliott Wave Theory are outlined below:

* Action is followed by reaction

* The basic Elliott Wave pattern consists of 8 waves which are often labeled as 1, 2, 3, 4, 5, a, b, c

* There are 5 waves in the direction of the main trend followed by 3 corrective waves (a.k.a. ""5-3"" count); Waves 1, 3, and 5 are called ""impulse"" waves while waves 2 and 4 are called ""corrective"" waves; Waves 1-5 can be either up or down; Waves a, b, and c correct the main trend and always travel in the opposite direction of waves 1 - 5.

* A 5-3 count completes a cycle; this completed count then becomes 2 subdivisions of the next higher 5-3 wave; the cycles are as follows: The largest wave count is called the Grand Supercycle which consists of Supercycles which consist of Cycles. This process continues into Primary, Intermediate, Minute, Minuette, and Sub-minuette wave cycles.

* The underlying 5-3 pattern remains constant, but the time frame required to complete the pattern may vary

However, there is an inherent weakness of the Elliott Wave Theory - its predictive nature is very dependent on an accurate wave count. Determining where one wave starts and another wave ends can be extremely subjective.

Enter the Elliott Oscillator indicator. 

In an effort to keep better track of the complicated and very subjective Elliott Wave counts the Elliott Oscillator measures the Rate of change of one wave compared to the Rate of Change of another wave.

The Elliott Oscillator is simply the difference of a 5-periods simple moving average and a 34-periods simple moving average displayed as a histogram that oscillates above/below a zero line.

The most important Elliott Oscillator concepts are:

* The highest/lowest value of the oscillator identifies a potential bullish/bearish wave 3

* Wave 4 almost always pulls back to or crosses over the zero line in the opposite direction of the main trend

* Wave 5 usually makes a new high or low price for the swing, but often diverges from the Elliott Oscillator; if Wave 5 makes a new high/low price, but doesn't diverge from the indicator, alternate analysis may conclude that the wave was not wave 5, but instead an extended wave 3.

")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Points)]
    public class ElliottOscillatorIndicator : Indicator
    {
        // Single input series shared by both averages, so the two averages differ only in window
        // length.
        private IDataSeries _price;

        // Nothing ties ShortMA below LongMA. If ShortMA exceeds LongMA the two windows trade roles
        // and the sign of the output reverses; if the two are equal the averages match and the
        // output is 0.
        [Parameter("Short MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
        public int ShortMA { get; set; }

        [Parameter("Long MA Periods", ParameterType.Integer, DefaultValue = 34, MinValue = 1)]
        public int LongMA { get; set; }

        // The typical price is the default input; any DataSeriesType can be chosen.
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.TypicalPrice)]
        public DataSeriesType PriceType { get; set; }

        // One MAType applies to both averages, so a change here affects both windows at once.
        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        // Output series, written once per index by OnCalculate.
        [Output("(EO)", Color = OutputColor.Red, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries EllOsc { get; set; }

        // PriceType is read only here to build the input series.
        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        // A 5-bar average of 102 and a 34-bar average of 100 give 102 - 100 = 2. Averages of 99
        // and 100 give -1, below the zero line.
        protected override void OnCalculate(int index)
        {
            EllOsc[index] = All.Mov(index, _price, ShortMA, MAType) - All.Mov(index, _price, LongMA, MAType);
        }
    }
}
