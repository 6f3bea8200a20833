/*
 * Draws three bands around a moving average of a chosen price. The middle band is the Mtp-type
 * average of Maper bars of the Mapr series. The upper and lower bands sit AtrMultiplier times the
 * average true range above and below it. OnInitialize creates the price series and a child
 * average-true-range indicator once. OnCalculate then reads both at the same index, so the band
 * width follows volatility bar by bar.
 */
using System;
using SolnoTix.Algo.Attributes;
using System.ComponentModel.Design;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Stoller Average Range Channels (STARC Bands)", "{83fa1615-4ff3-45d8-9719-7a19e7a76c75}", IsOverlay = true, Format = "STARC Bands (%atrperiods%,%AtrMultiplier%,%mapr%,%maper%,%mtp%)\n" +
"Middle = %MiddleBand%, Upper = %UpperBand%, Lower = %LowerBand%", Description = @"
Stoller Average Range Channels
(STARC Bands)

Overview

The Stoller Average Range Channels (a.k.a. STARC Bands) indicator was developed by Manning Stoller in the 1980's. Similar to Bollinger Bands, the STARC bands are designed to interpret market volatility using a measure of the Average True Range (ATR). The STARC Bands create a channel above and below a moving average of the instrument's underlying price; the width of the channel expands and contracts depending on the fluctuation in the ATR. 

The upper STARC band is calculated by adding a value of the (ATR * ATRMultiplier) to the moving average. The lower STARC band is calculated by subtracting a value of the (ATR * ATR Multiplier) to the moving average.

Interpretation

The STARC Bands are considered to encapsulate the majority of the instrument's price action between the bands allowing the bands to define the normal upper and lower limits of price action. This helps the trader determine higher probability, lower risk trading opportunities using the general assumption that price often returns to its median (the moving average).

* Price action that rises to the upper band offers a lower risk selling opportunity (and a high risk buying opportunity.

* Price action that declines to the lower band offers a lower risk buying opportunity (and a high risk selling opportunity.

These assumptions are not to say that the price action will not go against these rules. In fact, some traders believe that a penetration of the upper or lower STARC band indicates an increased momentum in the direction of the band penetration.

Implementation

The ATR Periods and ATR Multiplier as well as the STARC Bands Price, Periods, and Band Type inputs have been parameterized to allow the user full customization of this indicator.

")]
    public class StollerAverageRangeChannelsIndicator : Indicator
    {
        // This value is passed straight to the child ATR indicator as its period. The attribute
        // sets no minimum or maximum for it.
        [Parameter("ATR Periods", ParameterType.Integer, DefaultValue = 15)]
        public int AtrPeriods { get; set; }

        [Parameter("ATR Multiplier", ParameterType.Double, DefaultValue = 2.0, MinValue = 0.1, MaxValue = 10)]
        public double AtrMultiplier { get; set; }

        [Parameter("STARC Bands Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.TypicalPrice)]
        public DataSeriesType Mapr { get; set; }

        [Parameter("STARC Bands Periods", ParameterType.Integer, DefaultValue = 6)]
        public int Maper { get; set; }

        [Parameter("STARC Bands Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mtp { get; set; }

        [Output("(Upper Band)", Thickness = 1, Color = OutputColor.Violet, Style = LineStyle.Solid)]
        public IIndicatorDataSeries UpperBand { get; set; }
        [Output("(Middle Band)", Thickness = 1, Color = OutputColor.Blue,  Style = LineStyle.Dot)]
        public IIndicatorDataSeries MiddleBand { get; set; }
        [Output("(Lower Band)", Thickness = 1, Color = OutputColor.Violet, Style = LineStyle.Solid)]
        public IIndicatorDataSeries LowerBand { get; set; }

        private IDataSeries _price;
        // The child indicator is configured in OnInitialize; only its ATR output series is read
        // afterwards.
        private AverageTrueRangeIndicator _atrIndicator;

        protected override void OnInitialize()
        {
            _price = this.CreateSeries(this.Mapr);

            // The smoothing type is fixed to Wilders here, so only the ATR period is left to the
            // user.
            _atrIndicator = this.CreateIndicator<AverageTrueRangeIndicator>((e) => {
                e.Period = AtrPeriods;
                e.SmoothingType = SmoothingType.Wilders;
            });
        }

        protected override void OnCalculate(int index)
        {
            // The moving average helper can return NaN during warm-up, as the Parabolic SAR code
            // checks, and a NaN from either source passes through the arithmetic below into all
            // three bands.
            double atr = _atrIndicator.ATR[index];
            double ma = All.Mov(index, _price, Maper, Mtp);
            
            // The band width is 2 × AtrMultiplier × ATR. Example: ma 1.2000, atr 0.0015 and
            // multiplier 2 give upper 1.2030 and lower 1.1970.
            UpperBand[index] = ma + AtrMultiplier * atr;
            MiddleBand[index] = ma;
            LowerBand[index] = ma - AtrMultiplier * atr;
        }
    }
}
