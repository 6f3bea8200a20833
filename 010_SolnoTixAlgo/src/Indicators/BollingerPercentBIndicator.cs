/*
 * Plots Bollinger %b, the position of the current price relative to the lower and upper Bollinger
 * Bands, scaled so the lower band is 0 and the upper band is 100. OnInitialize creates the price
 * series from PriceType, and OnCalculate takes both bands from that series and places the same
 * series' value at index between them. Dashed reference lines are drawn at 0, 50 and 100.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(100, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(50, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    [Indicator("Bollinger Percent B (%b)", "{AAA0CBE9-6117-400E-A597-626200AC18CE}", Format = "Bollinger %b% (%PriceType%,%Period%,%MAType%,%Deviation%) = %B%", IsOverlay = false,
        Description =
@"
Bollinger Percent B (%b)

Overview

Bollinger Percent B (%b) is an important indicator derived from John Bollinger's original Bollinger Bands indicator. %b depicts the location of the most recent close price in relation to the Bollinger Bands as well as to what degree it is above or below any of the bands. 

The Bollinger Percent B equation can be constructed as:

Percent B = ((Close - Bollinger Lower Band) / (Bollinger Upper Band - Bollinger Lower Band))*100

Interpretation

If the close price is equal to the upper Bollinger Band, %b will be 100 (percent). If the close price is equal to the lower Bollinger Band, %b will be 0.0. A %b value of 50 means the close price is equal to the middle Bollinger Band. 

Furthermore, readings above 100 and below 0 indicate that the close price is outside of the Bollinger Bands by a corresponding percentage or the Bollinger Bandwidth. A %b value of 125 means that the close price is above the upper Bollinger Band by 25% of the Bandwidth while a %b value of -25 means that the close price is below the lower Bollinger Band by 25% of the Bandwidth.   

Implementation

The Bollinger Bands Price, Periods, MA Type, and Standard Deviations inputs have been parameterized to allow the user full customization of this indicator. Furthermore, red reference lines at +100, +50, and +0.0 have also been included.
")]
    public class BollingerPercentBIndicator : Indicator
    {
        // Series chosen by PriceType; it is both the input to the bands and the value being
        // located, so a PriceType other than Close measures that price rather than the close.
        IDataSeries _price;

        [Parameter("Bollinger Bands Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Bollinger Bands Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Bollinger Bands MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        // Unlike the other numeric parameters, this one has no minimum or maximum set.
        [Parameter("Bollinger Bands Standard Deviations", ParameterType.Double, DefaultValue = 2)]
        public double Deviation { get; set; }

        [Output("%b", Style = LineStyle.Histogram, Color = OutputColor.Aqua, Thickness = 1)]
        public IIndicatorDataSeries B { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(this.PriceType);
        }

        protected override void OnCalculate(int index)
        {
            var bbt = this.Indicators.BBandTop(index, this._price, this.Period, this.MAType, this.Deviation);
            var bbb = this.Indicators.BBandBot(index, this._price, this.Period, this.MAType, this.Deviation);

            // Price 52 with bands 46 and 54 gives (52 - 46) / 8 * 100 = 75; a price above the
            // upper band gives more than 100 and a price below the lower band gives a negative
            // value; if the two bands are equal the divisor is zero.
            B[index] = (_price[index] - bbb) / (bbt - bbb) * 100;
        }
    }
}
