using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Keltner Bands (Based on ATR):
    /// Overview
    /// Originally developed by Chester W. Keltner and first introduced in his 1960 book "How to Make Money in Commodities", Keltner Channels help identify market trends using a rather simple volatility channel. The original Keltner Channels formulas were later modified by Linda B. Raschke. To differentiate Raschke's modified indicator from the original Keltner Channels, AT Pro refers it as Keltner ATR Bands.
    /// Construction
    /// Raschke replaced the original price-range simple moving average channels with bands based on an average true range (ATR) measure of volatility. Raschke's modified Keltner Channels (Bands) are similar to Bollinger Bands except that Bollinger Bands use a standard deviation method to determine volatility.
    /// The Keltner Bands indicator is an n-period exponential moving average of the closing price. The bands are created by adding (for the upper band) and subtracting (for the lower band) an (n-period simple moving average of an n-period ATR) * an ATR multiplier.
    /// Interpretation
    /// The modified Keltner ATR Bands can be traded in much the same methods as Bollinger Bands.
    /// * When prices move outside the bands a continuation of the current trend is implied 
    /// * Bottoms and tops made outside the bands followed by bottoms and tops made inside the bands call for reversals in the trend 
    /// * A move that originates at one band tends to go all the way to the other band
    /// </summary>
    [Indicator("Keltner Bands (Based on ATR)", "{E2D8FC9D-9A04-4F34-B156-950E703ED0B0}",
        Format = "Keltner Bands (Based on ATR) (%Pds1%,%Pds2%,%Mult%)\r\nEMA = %MidKB%, UB = %UpperKB%, LB = %LowerKB%",
        IsOverlay = true,
        Description = "\r\nKeltner Bands (Based on ATR)\r\n\r\nOverview\r\n\r\nOriginally developed by Chester W. Keltner and first introduced in his 1960 book \"How to Make Money in Commodities\", Keltner Channels help identify market trends using a rather simple volatility channel. The original Keltner Channels formulas were later modified by Linda B. Raschke. To differentiate Raschke's modified indicator from the original Keltner Channels, AT Pro refers it as Keltner ATR Bands.\r\n\r\nConstruction\r\n\r\nRaschke replaced the original price-range simple moving average channels with bands based on an average true range (ATR) measure of volatility. Raschke's modified Keltner Channels (Bands) are similar to Bollinger Bands except that Bollinger Bands use a standard deviation method to determine volatility.\r\n\r\nThe Keltner Bands indicator is an n-period exponential moving average of the closing price. The bands are created by adding (for the upper band) and subtracting (for the lower band) an (n-period simple moving average of an n-period ATR) * an ATR multiplier.\r\n\r\nInterpretation\r\n\r\nThe modified Keltner ATR Bands can be traded in much the same methods as Bollinger Bands.\r\n\r\n* When prices move outside the bands a continuation of the current trend is implied \r\n\r\n* Bottoms and tops made outside the bands followed by bottoms and tops made inside the bands call for reversals in the trend \r\n\r\n* A move that originates at one band tends to go all the way to the other band\r\n")]
    public class KeltnerBandsIndicator : Indicator
    {
        #region Input Parameters

        // Sets the length of the exponential average that forms the middle line.
        [Parameter("EMA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int Pds1 { get; set; }

        // Sets the length of the simple average of true range that sets the band width.
        [Parameter("ATR Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int Pds2 { get; set; }

        // The averaged true range is scaled by this; with the default 2.5, an average range of 0.8
        // puts each band 2.0 from the middle line.
        [Parameter("ATR Multiple", ParameterType.Double, DefaultValue = 2.5, MinValue = 1.0, MaxValue = 10.0)]
        public double Mult { get; set; }

        #endregion

        #region Outputs

        [Output("(Middle EMA)", Color = OutputColor.DarkBlue, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries MidKB { get; set; }

        [Output("(Upper Band)", Color = OutputColor.Violet, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries UpperKB { get; set; }

        [Output("(Lower Band)", Color = OutputColor.Violet, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries LowerKB { get; set; }

        // Not marked as an output; it stores true range per bar so the moving average below can
        // read past bars.
        public IIndicatorDataSeries TR { get; set; }

        #endregion

        private IDataSeries _c;
        private IDataSeries _h;
        private IDataSeries _l;

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // The previous close (index + 1 is the older bar) widens the range across gaps.
            // Example: close 10, then high 12 and low 11 gives TR = 12 - 10 = 2, not 1.
            var ref1 = _c[index + 1];
            var max = Math.Max(ref1, _h[index]);
            var min = Math.Min(ref1, _l[index]);
            TR[index] = max - min;

            MidKB[index] = All.Mov(index, _c, Pds1, MovingAverageType.Exponential);
            // TR[index] is set above, before this average reads it, so the newest bar is included
            // in the band width.
            var diff = All.Mov(index, TR, Pds2, MovingAverageType.Simple) * Mult;
            
            // The bands are symmetric around the EMA, because both use the same diff.
            UpperKB[index] = MidKB[index] + diff;
            LowerKB[index] = MidKB[index] - diff;
        }
    }
}
