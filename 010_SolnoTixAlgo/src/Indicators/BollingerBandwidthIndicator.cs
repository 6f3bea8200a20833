/*
 * Plots Bollinger Bandwidth, the distance between the upper and lower Bollinger Bands divided by
 * the middle moving average, together with its highest value over the last BulgePer bars and its
 * lowest over the last SqueezePer bars. For each index, OnCalculate computes the average and both
 * bands from the same price series and settings and stores the ratio in Bandwidth. Only after that
 * does it scan Bandwidth for the Bulge and Squeeze lines. Because those scans cover earlier
 * Bandwidth values, they rely on the output already written for earlier indexes.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Bollinger Bandwidth", "{1FF29AE6-B5DA-433A-ADD2-02BD54E6A660}",
        Format = "Bollinger Bandwidth (%PriceType%,%Period%,%MAType%,%StandardDeviations%,%BulgePer%,%squeezeper%)\r\n" +
                "Bw = %Bandwidth%, Bulge = %Bulge%, Squeeze = %Squeeze% ",
                
        IsOverlay = false,
        Description =
"Bollinger Bandwidth\r\n" +
"\r\n" +
"Overview\r\n" +
"\r\n" +
"Bollinger Bandwidth is an important indicator derived from John Bollinger's original Bollinger Bands indicator. Bandwidth is a relative measure of the width of the Bollinger Bands. \r\n" +
"\r\n" +
"The Bollinger Bandwidth equation can be constructed as:\r\n" +
"\r\n" +
"Bandwidth = (Bollinger Upper Band - Bollinger Lower Band) / Bollinger Middle Band\r\n" +
"\r\n" +
"Volatility is high when the Bollinger Bands are farther apart and low when the Bollinger Bands are closer together. Based on the assumption that price (and volatility) generally operates in cycles - periods of low volatility inevitably followed by periods of high volatility and so on and so forth - traders can learn to take advantage of these cycles.\r\n" +
"\r\n" +
"Interpretation\r\n" +
"\r\n" +
"The Bollinger Bandwidth is particularly useful in helping traders identify \"the Squeeze\". Bollinger states that Bollinger Bands \"are driven by volatility, and the Squeeze is a pure reflection of that volatility\". The Squeeze is similar to \"the calm before the storm\". The Squeeze is identified when the Bandwidth is at its lowest low value within n-periods.\r\n" +
"\r\n" +
"Trading signals can be generated based on the breakout of price (and volatility) following the Squeeze. \r\n" +
"\r\n" +
"The most difficult part of trading breakout signals is determining the direction of the price breakout. Bollinger suggests using other indicators like the Relative Strength Index (RSI) and a volume-based indicator such as Accumulation/Distribution for confirmation combined with the Squeeze setup. \r\n" +
"\r\n" +
"Bollinger also suggests looking for positive and negative divergence between indicators and price as an indication of the potential breakout direction. Positive divergence (indicators rising while price is declining or remaining neutral) is often considered a bullish sign while negative divergence (indicators declining while price is rising) is considered a bearish sign.\r\n" +
"\r\n" +
"Lastly, traders should be on the lookout for \"false breakouts\" (a.k.a. \"Head Fakes\" by Bollinger). Price often breaks out in one direction immediately following the Squeeze causing many traders to think the breakout will continue in that direction, only to quickly reverse and make the true, more significant breakout in the opposite direction. Traders acting quickly on the initial breakout (and perhaps without confirmation from other indicators) often get caught on the wrong side of the price action, while those traders expecting a \"false breakout\" can quickly close out their original position (if they have one open) and enter a trade in the direction of the reversal.\r\n" +
"\r\n" +
"Implementation\r\n" +
"\r\n" +
"The Bollinger Bands Price, Periods, MA Type, and Standard Deviations as well as the Bulge Periods and the Squeeze Periods inputs have been parameterized to allow the user full customization of this indicator. Furthermore, reference lines for “The Bulge” (blue line - the highest Bandwidth value within the previous n-periods) and “The Squeeze” (red line - lowest Bandwidth value within the previous n-periods) have also been included."
    )]    
    public class BollingerBandwidthIndicator : Indicator
    {
        // Price series selected by PriceType and shared by the average call and both band calls.
        IDataSeries _series;

        [Parameter("Bollinger Bands Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }

        [Parameter("Bollinger Bands Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Bollinger Bands MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        // Standard-deviation multiplier passed unchanged to both band calls; its floor of 1.0E-4
        // keeps it above zero.
        [Parameter("Bollinger Bands Standard Deviations", ParameterType.Double, DefaultValue = 2, MinValue = 1.0E-4, MaxValue = 10)]
        public double StandardDeviations { get; set; }

        // Only a minimum of 1 is set for these look-backs; unlike Period, they have no upper
        // limit.
        [Parameter("Bandwidth Bulge Periods", ParameterType.Integer, DefaultValue = 150, MinValue = 1)]
        public int BulgePer { get; set; }

        [Parameter("Bandwidth Squeeze Periods", ParameterType.Integer, DefaultValue = 150, MinValue = 1)]
        public int SqueezePer { get; set; }

        [Output("(Bandwidth)", Style = LineStyle.Solid, Color = OutputColor.Violet, Thickness = 1)]
        public IIndicatorDataSeries Bandwidth { get; set; }

        [Output("(The Bulge)", Style = LineStyle.Dash, Color = OutputColor.Blue, Thickness = 1)]
        public IIndicatorDataSeries Bulge { get; set; }

        [Output("(The Squeeze)", Style = LineStyle.Dash, Color = OutputColor.Red, Thickness = 1)]
        public IIndicatorDataSeries Squeeze { get; set; }

        protected override void OnInitialize()
        {
            _series = CreateSeries(this.PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // The middle average is computed here as the divisor, and the same Period and MAType
            // go to the band calls so that all three values describe the same bands.
            var ma = this.Indicators.Mov(index, this._series, this.Period, this.MAType);
            var bbt = this.Indicators.BBandTop(index, this._series, this.Period, this.MAType, this.StandardDeviations);
            var bbb = this.Indicators.BBandBot(index, this._series, this.Period, this.MAType, this.StandardDeviations);
            // Dividing by the average makes the width relative to the price level: top 105, bottom
            // 95 and average 100 give 0.1, while the same 10-point spread around an average of 200
            // gives 0.05.
            var bw = (bbt - bbb) / ma;

            // Must be stored before the next two lines, because HHV and LLV are given the
            // Bandwidth series and this index, and the current value has to be in that series.
            Bandwidth[index] = bw;
            // Bulge and Squeeze use separate look-backs, so they can span different amounts of
            // past bandwidth.
            Bulge[index] = All.HHV(Bandwidth, index, BulgePer);
            Squeeze[index] = All.LLV(Bandwidth, index, SqueezePer);
        }
    }
}
