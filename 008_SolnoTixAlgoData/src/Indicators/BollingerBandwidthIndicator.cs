using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Provides the Bollinger Bandwidth indicator.
    /// 
    /// Overview 
    /// 
    /// Bollinger Bandwidth is an important indicator derived from John Bollinger's original Bollinger 
    /// Bands indicator. Bandwidth is a relative measure of the width of the Bollinger Bands. 
    /// 
    /// The Bollinger Bandwidth equation can be constructed as:
    /// 
    /// Bandwidth = (Bollinger Upper Band - Bollinger Lower Band) / Bollinger Middle Band
    /// 
    /// Volatility is high when the Bollinger Bands are farther apart and low when the Bollinger Bands 
    /// are closer together. Based on the assumption that price (and volatility) generally operates in 
    /// cycles - periods of low volatility inevitably followed by periods of high volatility and so on 
    /// and so forth - traders can learn to take advantage of these cycles.
    /// 
    /// Interpretation 
    /// 
    /// The Bollinger Bandwidth is particularly useful in helping traders identify "the Squeeze". 
    /// Bollinger states that Bollinger Bands "are driven by volatility, and the Squeeze is a pure 
    /// reflection of that volatility". The Squeeze is similar to "the calm before the storm". The 
    /// Squeeze is identified when the Bandwidth is at its lowest low value within n-periods.
    /// 
    /// Trading signals can be generated based on the breakout of price (and volatility) following 
    /// the Squeeze. 
    /// 
    /// The most difficult part of trading breakout signals is determining the direction of the 
    /// price breakout. Bollinger suggests using other indicators like the Relative Strength Index
    /// (RSI) and a volume-based indicator such as Accumulation/Distribution for confirmation combined
    /// with the Squeeze setup. 
    /// 
    /// Bollinger also suggests looking for positive and negative divergence between indicators and 
    /// price as an indication of the potential breakout direction. Positive divergence (indicators 
    /// rising while price is declining or remaining neutral) is often considered a bullish sign 
    /// while negative divergence (indicators declining while price is rising) is considered a 
    /// bearish sign.
    /// 
    /// Lastly, traders should be on the lookout for "false breakouts" (a.k.a. "Head Fakes" by 
    /// Bollinger). Price often breaks out in one direction immediately following the Squeeze causing 
    /// many traders to think the breakout will continue in that direction, only to quickly reverse 
    /// and make the true, more significant breakout in the opposite direction. Traders acting quickly 
    /// on the initial breakout (and perhaps without confirmation from other indicators) often get 
    /// caught on the wrong side of the price action, while those traders expecting a "false breakout" 
    /// can quickly close out their original position (if they have one open) and enter a trade in the 
    /// direction of the reversal.
    /// 
    /// Implementation 
    /// 
    /// The Bollinger Bands Price, Periods, MA Type, and Standard Deviations as well as the Bulge 
    /// Periods and the Squeeze Periods inputs have been parameterized to allow the user full 
    /// customization of this indicator. Furthermore, reference lines for “The Bulge” (blue line - the 
    /// highest Bandwidth value within the previous n-periods) and “The Squeeze” (red line - lowest 
    /// Bandwidth value within the previous n-periods) have also been included.
    /// </summary>
    [Indicator("Bollinger Bandwidth", "{1FF29AE6-B5DA-433A-ADD2-02BD54E6A660}", Format = "Bollinger Bandwidth (%PriceType%,%Period%,%MAType%,%StandardDeviations%,%BulgePer%,%squeezeper%)\nBw = %Bandwidth%, Bulge = %Bulge%, Squeeze = %Squeeze% ", IsOverlay = false, Description = @"Bollinger Bandwidth

Overview

Bollinger Bandwidth is an important indicator derived from John Bollinger's original Bollinger Bands indicator. Bandwidth is a relative measure of the width of the Bollinger Bands. 

The Bollinger Bandwidth equation can be constructed as:

Bandwidth = (Bollinger Upper Band - Bollinger Lower Band) / Bollinger Middle Band

Volatility is high when the Bollinger Bands are farther apart and low when the Bollinger Bands are closer together. Based on the assumption that price (and volatility) generally operates in cycles - periods of low volatility inevitably followed by periods of high volatility and so on and so forth - traders can learn to take advantage of these cycles.

Interpretation

The Bollinger Bandwidth is particularly useful in helping traders identify ""the Squeeze"". Bollinger states that Bollinger Bands ""are driven by volatility, and the Squeeze is a pure reflection of that volatility"". The Squeeze is similar to ""the calm before the storm"". The Squeeze is identified when the Bandwidth is at its lowest low value within n-periods.

Trading signals can be generated based on the breakout of price (and volatility) following the Squeeze. 

The most difficult part of trading breakout signals is determining the direction of the price breakout. Bollinger suggests using other indicators like the Relative Strength Index (RSI) and a volume-based indicator such as Accumulation/Distribution for confirmation combined with the Squeeze setup. 

Bollinger also suggests looking for positive and negative divergence between indicators and price as an indication of the potential breakout direction. Positive divergence (indicators rising while price is declining or remaining neutral) is often considered a bullish sign while negative divergence (indicators declining while price is rising) is considered a bearish sign.

Lastly, traders should be on the lookout for ""false breakouts"" (a.k.a. ""Head Fakes"" by Bollinger). Price often breaks out in one direction immediately following the Squeeze causing many traders to think the breakout will continue in that direction, only to quickly reverse and make the true, more significant breakout in the opposite direction. Traders acting quickly on the initial breakout (and perhaps without confirmation from other indicators) often get caught on the wrong side of the price action, while those traders expecting a ""false breakout"" can quickly close out their original position (if they have one open) and enter a trade in the direction of the reversal.

Implementation

The Bollinger Bands Price, Periods, MA Type, and Standard Deviations as well as the Bulge Periods and the Squeeze Periods inputs have been parameterized to allow the user full customization of this indicator. Furthermore, reference lines for “The Bulge” (blue line - the highest Bandwidth value within the previous n-periods) and “The Squeeze” (red line - lowest Bandwidth value within the previous n-periods) have also been included.")]
    public class BollingerBandwidthIndicator : Indicator
    {
        // One applied-price series feeds the average and both bands, so all three are measured on
        // the same values.
        IDataSeries _series;

        /// <summary>
        /// Gets or sets the Period parameter.
        /// Averaging period.
        /// </summary>
        [Parameter("Bollinger Bands Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }
        /// <summary>
        /// Gets or sets the Price parameter.
        /// Applied price.
        /// </summary>
        [Parameter("Bollinger Bands Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }
        /// <summary>
        /// Gets or sets the MAType parameter.
        /// Averaging method to apply.
        /// </summary>
        [Parameter("Bollinger Bands MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }
        /// <summary>
        /// Gets or sets the StandardDeviations parameter.
        /// Bootom and top band deviation.
        /// </summary>
        [Parameter("Bollinger Bands Standard Deviations", ParameterType.Double, DefaultValue = 2.0, MinValue = 0.0001, MaxValue = 10.0)]
        public double StandardDeviations { get; set; }
        /// <summary>
        /// Gets or sets the BulgePer parameter.
        /// Bandwidth bulge calculation period.
        /// </summary>
        [Parameter("Bandwidth Bulge Periods", ParameterType.Integer, DefaultValue = 150, MinValue = 1)]
        public int BulgePer { get; set; }
        /// <summary>
        /// Gets or sets the SqueezePer parameter.
        /// Bandwidth squeeze calculation period.
        /// </summary>
        [Parameter("Bandwidth Squeeze Periods", ParameterType.Integer, DefaultValue = 150, MinValue = 1)]
        public int SqueezePer { get; set; }
        /// <summary>
        /// Gets the Bandwidth output.
        /// </summary>
        [Output("(Bandwidth)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Purple)]
        public IIndicatorDataSeries Bandwidth { get; set; }
        /// <summary>
        /// Gets the Bulge output.
        /// </summary>
        [Output("(The Bulge)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Bulge { get; set; }
        /// <summary>
        /// Gets the Squeeze output.
        /// </summary>
        [Output("(The Squeeze)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Squeeze { get; set; }

        /// <summary>
        /// This method is called on indicator's initialization.
        /// </summary>
        protected override void OnInitialize()
        {
            // PriceType is read only here. Changing it later has no effect until the indicator is
            // initialized again.
            _series = CreateSeries(PriceType);
        }

        /// <summary>
        /// This method is called on every tick.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // This average is the divisor for the bandwidth, so it must use the same Period and
            // MAType as the band calls below. That keeps the width relative to the band centre.
            var mov = Indicators.Mov(index, _series, Period, MAType); // get the moving average
            // Both band calls get identical Period, MAType and StandardDeviations. Their
            // difference is then the full width of one Bollinger envelope.
            var top = Indicators.BBandTop(index, _series, Period, MAType, StandardDeviations); // Calculate top Bollinger Band
            var bot = Indicators.BBandBot(index, _series, Period, MAType, StandardDeviations); // Calculate bottom Bollinger Band
            // Bandwidth is the width relative to the centre. Example: top 104, bot 96, mov 100
            // gives (104 - 96) / 100 = 0.08. A zero average yields infinity or NaN under double
            // division rather than an exception.
            Bandwidth[index] = (top - bot) / mov; // Calculate Bandwidth
            // HHV reads the Bandwidth series, so Bandwidth[index] has to be stored first. The
            // bulge is the highest bandwidth over BulgePer bars, including the current one, so it
            // is never below the current Bandwidth.
            Bulge[index] = All.HHV(Bandwidth, index, BulgePer); //Determine Bulge level
            // The squeeze is the lowest bandwidth over SqueezePer bars and is never above the
            // current Bandwidth. The two lookbacks are independent, so the bulge and the squeeze
            // may cover different spans.
            Squeeze[index] = All.LLV(Bandwidth, index, SqueezePer); //Determine Squeeze level  
        }
    }
}
