/*
 * Plots a line that follows either a moving average of highs or one of lows. Each bar, OnCalculate
 * stores both averages and tests the close against the previous bar's averages to set a direction
 * of 1, -1 or 0 in HLd. It then uses All.ValueWhen with a nonzero test to carry the last real
 * direction forward, and that direction picks which average is plotted.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute(
        "Gann HiLo Activator",
        "{16B7FFEB-A8ED-451B-8260-001F6E5C7689}",
        IsOverlay = true,
        Format = "Gann HiLo Activator (%Period%) = %HiLo%",
        Description =
            @"
Gann HiLo Activator

Overview

The Gann HiLo Activator was first introduced by Robert Krausz in the Feb. 1998 issue of Stocks & Commodities Magazine. Further information about this indicator was gathered from Robert Krausz's Fibonacci Trader Journal (Volume 1, Issue 2).

The Gann HiLo Activator is basically a simple moving average of the previous 3 periods' highs or lows plotted based in relation to the HiLo Activator. When price is above the HiLo Activator it can be used as a buy stop (uses the previous period’s lows for calculations) and when price is below the HiLo Activator it can be used as a sell stop (using the previous period’s highs for calculation). 

Interpretation

The Gann HiLo Activator is meant to be used in conjunction with the Gann Swing and Gann Trend indicators to form a trading system methodology commonly referred to as the ""New Gann Swing Chartist Plan"". Within this methodology the Gann HiLo Activator can be used as an entry trigger and stoploss point.
")]
    public class GannHiLoActivatorIndicator : Indicator
    {
        private IDataSeries _c;
        
        private IDataSeries _h;
        
        private IDataSeries _l;

        #region Parameters

        [ParameterAttribute(
            "Lookback Periods",
            ParameterType.Integer,
            DefaultValue = 3,
            MinValue = 1,
            MaxValue = 9999)]
        public int Period { get; set; }

        [ParameterAttribute(
            "MA Type",
            ParameterType.Enumeration,
            DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mat { get; set; }

        #endregion Parameters

        #region Output Series

        [OutputAttribute("(HiLo)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries HiLo { get; set; }

        #endregion Output Series
        
        #region Series

        /// <summary>
        /// Stored as a series rather than a local because the next bar reads it back at index + 1
        /// for its close test.
        /// </summary>
        public IIndicatorDataSeries hMA { get; set; }
        
        public IIndicatorDataSeries lMA { get; set; }
        
        public IIndicatorDataSeries HLd { get; set; }
        
        #endregion Series
        
        #region On Initialize / Calculate

        protected override void OnInitialize()
        {
            _c = CreateSeries(DataSeriesType.Close);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            var c = _c[index];
            hMA[index] = All.Mov(index, _h, Period, Mat);
            lMA[index] = All.Mov(index, _l, Period, Mat);
            // The close is tested against the previous bar's averages, so the current bar's own
            // high and low cannot move the line it is compared with. The high test is checked
            // first: with a prior hMA of 104 and lMA of 99, a close of 105 gives 1, 98 gives -1
            // and 101 gives 0.
            HLd[index] = If(c > hMA[index + 1], 1, If(c < lMA[index + 1], -1, 0));
            // The predicate passes only nonzero entries, so a bar with HLd 0 keeps the direction
            // of the last bar that broke out.
            var lastDirection = All.ValueWhen(HLd, index,1, i => HLd[i] != 0);
            // A direction of -1 plots hMA; any other value plots lMA.
            HiLo[index] =  If(lastDirection == -1, hMA[index], lMA[index]);
        }

        #endregion On Initialize / Calculate
    }
}
