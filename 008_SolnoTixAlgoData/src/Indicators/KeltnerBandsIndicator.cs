/*
 * Builds a three-line overlay. The middle line is an exponential average of closes over Pds1 bars.
 * The two bands sit Mult times a simple Pds2-bar average of per-bar true range above and below it.
 * True range reaches to the previous close, so price gaps widen the bands. Each call writes TR
 * first and then reads it through All.Mov.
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
    /// Keltner Bands
    /// </summary>
    [Indicator("Keltner Bands (Based on ATR)", "{E2D8FC9D-9A04-4F34-B156-950E703ED0B0}", Format = "Keltner Bands (Based on ATR) (%Pds1%,%Pds2%,%Mult%)\nEMA = %MidKB%, UB = %UpperKB%, LB = %LowerKB%", IsOverlay = true,
    Description = @"
Keltner Bands (Based on ATR)

Overview

Originally developed by Chester W. Keltner and first introduced in his 1960 book ""How to Make Money in Commodities"", Keltner Channels help identify market trends using a rather simple volatility channel. The original Keltner Channels formulas were later modified by Linda B. Raschke. To differentiate Raschke's modified indicator from the original Keltner Channels, AT Pro refers it as Keltner ATR Bands.

Construction

Raschke replaced the original price-range simple moving average channels with bands based on an average true range (ATR) measure of volatility. Raschke's modified Keltner Channels (Bands) are similar to Bollinger Bands except that Bollinger Bands use a standard deviation method to determine volatility.

The Keltner Bands indicator is an n-period exponential moving average of the closing price. The bands are created by adding (for the upper band) and subtracting (for the lower band) an (n-period simple moving average of an n-period ATR) * an ATR multiplier.

Interpretation

The modified Keltner ATR Bands can be traded in much the same methods as Bollinger Bands.

* When prices move outside the bands a continuation of the current trend is implied 

* Bottoms and tops made outside the bands followed by bottoms and tops made inside the bands call for reversals in the trend 

* A move that originates at one band tends to go all the way to the other band
")]
		public class KeltnerBandsIndicator : Indicator
    {
        #region Fields
        // Close, high and low series bound once in OnInitialize.
        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;
        #endregion

        #region Parameters
        // Pds1 only drives the middle line, and Pds2 only drives the range average that sets band
        // width.
        [Parameter("EMA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int Pds1 { get; set; }

        [Parameter("ATR Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int Pds2 { get; set; }

        // Mult scales the width linearly and is limited to the range 1 to 10.
        [Parameter("ATR Multiple", ParameterType.Double, DefaultValue = 2.5, MinValue = 1.0, MaxValue = 10.0)]
        public double Mult { get; set; }
        #endregion

        #region Index
        [Attributes.OutputAttribute("(Middle EMA)", Style = Enums.LineStyle.Points, Color = OutputColor.Blue)]
        public IIndicatorDataSeries MidKB { get; set; }

        [Attributes.OutputAttribute("(Upper Band)", Color = OutputColor.DarkPink)]
        public IIndicatorDataSeries UpperKB { get; set; }

        [Attributes.OutputAttribute("(Lower Band)", Color = OutputColor.DarkPink)]
        public IIndicatorDataSeries LowerKB { get; set; }

        // Per-bar range stored as a series with no output attribute so All.Mov can average its
        // past values.
        public IIndicatorDataSeries TR { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            _h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
            _c = CreateSeries(SolnoTix.Algo.DataSeriesType.Close);
            _l = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // The bar at index + 1 supplies the previous close. Stretching high and low to include
            // it makes a gap count in full: previous close 98, high 105 and low 100 give 105 - 98
            // = 7 instead of 5.
            var prevclose = _c[index + 1];
            var tr0 = Math.Max(prevclose, _h[index]);
            var tr2 = Math.Min(prevclose, _l[index]);
            TR[index] = tr0 - tr2;
            // Exponential average of closes over Pds1 bars, independent of the range calculation.
            MidKB[index] = All.Mov(index, _c, Pds1, MovingAverageType.Exponential);

            // Reads TR including the value written above on this call, so that assignment has to
            // stay first.
            var avgtr = All.Mov(index, TR, Pds2, MovingAverageType.Simple);
            // An average range of 2 with Mult 2.5 gives a width of 5, putting the bands 5 above
            // and 5 below the middle line.
            var width = avgtr * Mult;
            UpperKB[index] = MidKB[index] + width;
            LowerKB[index] = MidKB[index] - width;
        }
    }
}
