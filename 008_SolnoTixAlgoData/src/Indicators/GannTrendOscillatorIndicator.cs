/*
 * Turns the swing oscillator's output into a trend value of 1 or -1. A
 * GannSwingOscillatorIndicator built in OnInitialize supplies Osc, H and L at each index. Swing
 * flips flagged in Sch and Scl bound the HighestSince and LowestSince searches that fill Pv and
 * Tv. The bar's high and low are then checked against the latest of those pivots.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute(
        "Gann Trend Oscillator",
        "{2baf6919-0165-4174-926e-a772572c2e53}", 
        Format =  "Gann Trend Osc. = %Tdv%", 
        IsOverlay = false,
        Description =  
@"
Gann Trend Oscillator

Overview

The Gann Trend Oscillator has been adapted from Robert Krausz's book, A W.D. Gann Treasure Discovered.

The Gann Trend Oscillator helps define overall market trend direction. An up-trending market is defined by a +1 value of the oscillator while a down-trending market is indicated by a -1 value.

Interpretation

The Gann Trend Oscillator is meant to be used in conjunction with the Gann HiLo Activator and Gann Swing indicators to form a trading system methodology commonly referred to as the New Gann Swing Chartist Plan. Within this methodology the Gann Trend Oscillator is used to determine the overall trend direction of the market.
    ")]
    public class GannTrendOscillatorIndicator : Indicator
    {
        #region Variables
        
        /// <summary>
        /// Its public H and L fields supply the highs and lows here, so this indicator creates no
        /// price series of its own.
        /// </summary>
        private GannSwingOscillatorIndicator _swingOscillatorIndicator;

        #endregion Variables
        
        #region Series

        public IIndicatorDataSeries Sd { get; set; }
        
        public IIndicatorDataSeries Sch { get; set; }

        public IIndicatorDataSeries Scl { get; set; }

        /// <summary>
        /// Zero on every bar except a Scl bar, where it holds the highest high since the latest Sch
        /// bar; the Td lookup skips it with a greater-than-zero test.
        /// </summary>
        public IIndicatorDataSeries Pv { get; set; }
        
        public IIndicatorDataSeries Tv { get; set; }

        public IIndicatorDataSeries Td { get; set; }

        #endregion Series
        
        #region Output Series

        [OutputAttribute("(Osc)", Thickness = 2, Color = OutputColor.Orange, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Tdv { get; set; } // the plot for the Gann Trend Oscillator
        
        #endregion Output Series
        
        #region On Initialize/Calculate
        
        protected override void OnInitialize()
        {
            // The configuration callback sets nothing on the child indicator.
            _swingOscillatorIndicator =CreateIndicator<GannSwingOscillatorIndicator>(e =>
            {

            });
        }

        /// <summary>
        /// Td is 1 when the high exceeds the latest positive Pv, else -1 when the low is below the
        /// latest positive Tv, else 0. Tdv keeps the latest nonzero Td, so a 0 bar leaves the trend
        /// unchanged.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // first determine our swing oscillator and H/L swing points
            Sd[index] = _swingOscillatorIndicator.Osc[index];
            // LogicalExtension results are compared with 1 as a true flag. Sch is 1 only when Sd
            // is 1 and the value All.Ref reads from Sd at offset -1 is -1.
            Sch[index] = LogicalExtension.Equal(Sd[index], 1) == 1 && LogicalExtension.Equal(All.Ref(Sd, index, -1), -1) == 1 ? 1 : 0;
            Scl[index] = LogicalExtension.Equal(Sd[index], -1) == 1 && LogicalExtension.Equal(All.Ref(Sd, index, -1), 1) == 1 ? 1 : 0;
        
            // determine our pivot points
            Pv[index] = If(LogicalExtension.Equal(Scl[index], 1) == 1, All.HighestSince(_swingOscillatorIndicator.H, index, 1, i => LogicalExtension.Equal(Sch[i], 1) == 1), 0);
            Tv[index] = If(LogicalExtension.Equal(Sch[index], 1) == 1, All.LowestSince(_swingOscillatorIndicator.L, index, 1, i => LogicalExtension.Equal(Scl[i], 1) == 1), 0);

            // finally set our trend - here we are comparing the current H/L with the H/L at the last swing points
            Td[index] = If(LogicalExtension.Greater(_swingOscillatorIndicator.H[index], All.ValueWhen(Pv, index, 1, i => LogicalExtension.Greater(Pv[i], 0) == 1)) == 1, 1,
                If(LogicalExtension.Less(_swingOscillatorIndicator.L[index], All.ValueWhen(Tv, index, 1, i => LogicalExtension.Greater(Tv[i], 0) == 1)) == 1, -1, 0));

            // finalize the trend indicator
            Tdv[index] = All.ValueWhen(Td, index, 1, i => LogicalExtension.Equal(Td[i], 0) == 0);
        }
        
        #endregion On Initialize/Calculate
    }
}
