using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute(
        "Gann Swing Oscillator",
        "{435766C7-24AD-4C92-AA45-D44544D5095E}", 
        Format =  "Gann Swing Osc. = %Osc%", 
        IsOverlay = false,
        Description = 
@"
Gann Swing Oscillator

Overview

The Gann Swing Oscillator has been adapted from Robert Krausz's book, ""A W.D. Gann Treasure Discovered"".

The Gann Swing Oscillator helps define market swings. A market swing up is defined by 2 higher highs while a market swing low is defined by 2 lower lows. An up-swing is indicated by a +1 value of the oscillator while a down-swing is indicated by a -1 value.

Interpretation

The Gann Swing Oscillator is meant to be used in conjunction with the Gann HiLo Activator and Gann Trend indicators to form a trading system methodology commonly referred to as the ""New Gann Swing Chartist Plan"". Within this methodology the Gann Swing Oscillator is used to help determine market direction for trading only with the current market trend.
")]
    public class GannSwingOscillatorIndicator : Indicator
    {
        #region Series

        /// <summary>
        /// Public so that the trend oscillator can read the same high and low series.
        /// </summary>
        public IDataSeries H;
        
        public IDataSeries L;
        
        public IIndicatorDataSeries hIncr { get; set; }
        
        public IIndicatorDataSeries SumIncr { get; set; }
        
        public IIndicatorDataSeries lDecr { get; set; }  
                   
        public IIndicatorDataSeries SumDecr { get; set; }    
        
        public IIndicatorDataSeries Us { get; set; }
        
        public IIndicatorDataSeries Ds { get; set; }               
                                            
        public IIndicatorDataSeries Sd1 { get; set; }               

        public IIndicatorDataSeries BarsSinceSd1 { get; set; }

        public IIndicatorDataSeries BarsSinceSd1Minus { get; set; }

        public IIndicatorDataSeries Sd2 { get; set; }
        
        #endregion Series
        
        #region Output Series

        [OutputAttribute("(Osc)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.MediumPurpleOnUp)]
        public IIndicatorDataSeries Osc { get; set; } // the plot for the Gann Swing Oscillator
        
        #endregion Output Series
        
        #region On Initialize/Calcuate

        protected override void OnInitialize()
        {
            H = CreateSeries(DataSeriesType.High);
            L = CreateSeries(DataSeriesType.Low);
        }

        /// <summary>
        /// Series offsets count backwards: index + 1 is the previous bar, and every step below
        /// reads only the current and earlier bars.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // check for a higher high
            hIncr[index] = If(H[index] > H[index + 1], 1, 0);
            // check the last 2 bars to see if both were a higher high
            SumIncr[index] = All.Sum(hIncr, index, 2, true);
            // indicate that this bar is an upswing if there was a higher high on the last 2 bars
            Us[index] = All.BarsSince(SumIncr, index, (double value) => value == 2);
            //Us is used in a ternary expression below - because it does not appear to double as an operator in the
            //pseudocode - as a 1 or a 0: Is Us true, or is Us false

            // check for a lower low
            lDecr[index] = If(L[index] < L[index + 1], 1, 0);
            // check the last 2 bars to see if both were a lower low
            SumDecr[index] = All.Sum(lDecr, index, 2, true);
            // indicate that this bar is a downswing if there was a lower low on the last 2 bars
            Ds[index] = All.BarsSince(SumDecr, index, (double value) => value == 2);
            
            // Highest high since the last bar that ended an up-swing pattern; the Sd1 checks below
            // compare against this extreme.
            var hswing = All.HighestSince(H, index, 1, i => Us[i] == 0);
            var lswing = All.LowestSince(L, index, 1, i => Ds[i] == 0);

            // if we are in an upswing
            Sd1[index] = If(Us[index] == 0, If(L[index] != (lswing) && L[index + 1] != (lswing), 1, 0),
                // else we are in a downswing
                If(Ds[index] == 0, If(H[index] != (hswing) && H[index + 1] != (hswing), -1, 0), 0));

            // Bars since the last up signal and the last down signal; Sd2 compares their
            // previous-bar values to see which came last.
            BarsSinceSd1[index] = All.BarsSince(Sd1, index, (double v) => v == 1);
            BarsSinceSd1Minus[index] = All.BarsSince(Sd1, index, (double v) => v == -1);

            // A new swing direction counts only if the opposite signal is more recent, which
            // filters out repeated signals in the same direction.
            Sd2[index] = If(Sd1[index] == 1, If(BarsSinceSd1[index + 1] > BarsSinceSd1Minus[index + 1], 1, 0),
                If(Sd1[index] == -1, If(BarsSinceSd1[index + 1] < BarsSinceSd1Minus[index + 1], -1, 0), 0));

            // finalize the oscillator - fill out the values
            Osc[index] = All.ValueWhen(Sd2, index,1, i => Sd2[i] != 0);
        }        
        
        #endregion On Initialize/Calcuate
    }
}
