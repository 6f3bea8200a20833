/*
 * Draws a channel around a simple moving average of typical price. Both channel lines are offset
 * by a simple average of each bar's high-low range over the same Period. Diff stores those ranges
 * so the average can reach back over past bars. Unlike KeltnerBandsIndicator, the range here
 * ignores the previous close and the width has no multiplier.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Keltner Channels
    /// </summary>
    [Indicator("Keltner Channels", "{6168517F-9A17-440B-A201-F9D8E3FB923C}", Format = "Keltner Channels (%Period%)\nSMA = %MidKB%, UC = %UpperKB%, LC = %LowerKB%", IsOverlay = true,
    Description = @"
Keltner Channels

Overview

Originally developed by Chester W. Keltner and first introduced in his 1960 book ""How to Make Money in Commodities"", Keltner Channels help identify market trends using a rather simple volatility channel.

Construction

Keltner Channels consist of a middle moving average and two channel lines. The middle line of the Keltner Channels indicator is an n-period simple moving average of typical price. The channel lines are created by adding (for the upper channel line) and subtracting (for the lower channel line) an n-period simple moving average of the High/Low range.

Interpretation

Keltner’s trading strategy regards price breaking above the upper channel line as a strong bullish (buy) signal. Conversely, price breaking below the lower channel line is considered a strong bearish (sell) signal. 

It’s also mentioned that sometimes other confirming indicators such as the RSI or MACD should be used along with Keltner’s own “Minor Trend Rule”. 

The “Minor Trend Rule” is a method for using the daily trend as a trading guide. Comparing today’s prices with yesterday’s prices, Keltner defines a downtrend by an absence of new highs and an uptrend by the failure of price to make new lows. Essentially, the “Minor Trend Rule” is a simple breakout method that buys on new highs (today’s high > yesterday’s high) and sells on new lows (today’s low is < yesterday’s low). 
")]
		public class KeltnerChannelsIndicator : Indicator
    {
        #region Fields
        // Typical price series comes from DataSeriesType.TypicalPrice; high and low feed only
        // Diff.
        private IDataSeries _typical;
        private IDataSeries _h;
        private IDataSeries _l;
        #endregion

        #region Parameters
        // One Period drives both the middle average and the range average.
        [Parameter("SMA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }
        #endregion

        #region Index
        [Attributes.OutputAttribute("(Middle SMA)", Style = Enums.LineStyle.Points, Color = OutputColor.Blue)]
        public IIndicatorDataSeries MidKB { get; set; }

        [Attributes.OutputAttribute("(Upper Channel)", Color = OutputColor.DarkPink)]
        public IIndicatorDataSeries UpperKB { get; set; }

        [Attributes.OutputAttribute("(Lower Channel)", Color = OutputColor.DarkPink)]
        public IIndicatorDataSeries LowerKB { get; set; }

        // Per-bar high minus low with no output attribute; a gap from the prior close never enters
        // it.
        public IIndicatorDataSeries Diff { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            _typical = CreateSeries(SolnoTix.Algo.DataSeriesType.TypicalPrice);
            _h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
            _l = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {

            MidKB[index] = All.Mov(index, _typical, Period, MovingAverageType.Simple);
            // Written before the line below averages it, so the current bar's range is included.
            Diff[index] = _h[index] - _l[index];
            // With a middle of 50 and an average range of 1.5, the upper channel is 51.5 and the
            // lower is 48.5, so the channel is twice the average range wide.
            var diffsma = All.Mov(index, Diff, Period, MovingAverageType.Simple);
            UpperKB[index] = MidKB[index] + diffsma;
            LowerKB[index] = MidKB[index] - diffsma;
        }
    }
}
