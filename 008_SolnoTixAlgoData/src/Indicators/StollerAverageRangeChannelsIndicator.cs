/*
 * Draws a channel around a moving average of a selectable price. The middle line is that average,
 * and the upper and lower lines sit AtrMultiplier times a child Average True Range value above and
 * below it. OnInitialize builds the price series and the ATR indicator from the parameters.
 * OnCalculate then reads both at the same bar index to fill the three outputs.
 */
using SolnoTix.Algo;

using System;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator(
      "Stoller Average Range Channels (STARC Bands)",
      "{83fa1615-4ff3-45d8-9719-7a19e7a76c75}",
      Format = "STARC Bands (%atrperiods%,%AtrMultiplier%,%mapr%,%maper%,%mtp%)\nMiddle = %MiddleBand%, Upper = %UpperBand%, Lower = %LowerBand%",
      IsOverlay = true,
      Description = @"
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
        #region Variables

        // Price series chosen by Mapr. It is created once in OnInitialize and read by All.Mov on
        // every bar.
        private IDataSeries _price;
        // Child indicator built with AtrPeriods and Wilders smoothing. Its ATR series gives the
        // raw distance that AtrMultiplier scales on each side of the middle line.
        private AverageTrueRangeIndicator _atrIndicator;

        #endregion

        #region Parameters

        [Parameter("ATR Periods", ParameterType.Integer, DefaultValue = 15)]
        public int AtrPeriods { get; set; }

        // Scales the ATR equally on both sides, so the whole channel is 2 × AtrMultiplier × ATR
        // wide. The attribute limits it to 0.1 through 10.
        [Parameter("ATR Multiplier", ParameterType.Double, DefaultValue = 2, MinValue = 0.1, MaxValue = 10)]
        public double AtrMultiplier { get; set; }

        [Parameter("STARC Bands Price", ParameterType.Enumeration, DefaultValue = (DataSeriesType)9)]
        public DataSeriesType Mapr { get; set; }

        [Parameter("STARC Bands Periods", ParameterType.Integer, DefaultValue = 6)]
        public int Maper { get; set; }

        [Parameter("STARC Bands Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mtp { get; set; }

        #endregion

        #region Outputs

        [Output("(Upper Band)", Color = OutputColor.Aqua, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries UpperBand { get; set; }

        [Output("(Middle Band)", Color = OutputColor.Blue, Style = LineStyle.Dot, Thickness = 1)]
        public IIndicatorDataSeries MiddleBand { get; set; }

        [Output("(Lower Band)", Color = OutputColor.Aqua, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries LowerBand { get; set; }


        #endregion

        #region Indicator Members

        // Parameter values are read only here, not per bar. OnCalculate depends on both fields
        // being set by this method first.
        protected override void OnInitialize()
        {
            _price = CreateSeries(Mapr);
            _atrIndicator = CreateIndicator<AverageTrueRangeIndicator>(delegate(AverageTrueRangeIndicator e)
            {
                e.Period = AtrPeriods;
                e.SmoothingType = SmoothingType.Wilders;
            });
        }

        // Worked example: an average of 100, an ATR of 1.5 and a multiplier of 2 give Upper 103,
        // Middle 100 and Lower 97. A NaN in atrTemp or bmidTemp carries through the arithmetic
        // into every band that uses it.
        protected override void OnCalculate(int index)
        {
            double atrTemp = _atrIndicator.ATR[index];
            // Middle line: the Mtp-type average of the chosen price over Maper bars. Its period is
            // independent of the ATR period.
            double bmidTemp = All.Mov(index, _price, Maper, Mtp);
            
            UpperBand[index] = bmidTemp + AtrMultiplier * atrTemp;
            MiddleBand[index] = bmidTemp;
            LowerBand[index] = bmidTemp - AtrMultiplier * atrTemp;
        }

        #endregion
    }
}
