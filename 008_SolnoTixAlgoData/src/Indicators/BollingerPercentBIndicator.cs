using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    //Bollinger %b indicator calculates the location of the most recent 
    //close price in relation to the Bollinger Bands as well as to what 
    //degree it is above or below any of the bands.

    //Zero, fifty, and one hundred percent reference lines are displayed.

    /// <summary>
    /// Provides the Bollinger Percent %b indicator.
    /// 
    /// Overview 
    /// 
    /// Bollinger Percent B (%b) is an important indicator derived from John Bollinger's original 
    /// Bollinger Bands indicator. %b depicts the location of the most recent close price in 
    /// relation to the Bollinger Bands as well as to what degree it is above or below any of 
    /// the bands. 
    /// 
    /// The Bollinger Percent B equation can be constructed as:
    /// 
    /// Percent B = ((Close - Bollinger Lower Band) / (Bollinger Upper Band - Bollinger Lower Band))*100
    /// 
    /// Interpretation 
    /// 
    /// If the close price is equal to the upper Bollinger Band, %b will be 100 (percent). If the 
    /// close price is equal to the lower Bollinger Band, %b will be 0.0. A %b value of 50 means 
    /// the close price is equal to the middle Bollinger Band. 
    /// 
    /// Furthermore, readings above 100 and below 0 indicate that the close price is outside of 
    /// the Bollinger Bands by a corresponding percentage or the Bollinger Bandwidth. A %b value 
    /// of 125 means that the close price is above the upper Bollinger Band by 25% of the 
    /// Bandwidth while a %b value of -25 means that the close price is below the lower 
    /// Bollinger Band by 25% of the Bandwidth.   
    /// 
    /// Implementation 
    /// 
    /// The Bollinger Bands Price, Periods, MA Type, and Standard Deviations inputs have been 
    /// parameterized to allow the user full customization of this indicator. Furthermore, 
    /// red reference lines at +100, +50, and +0.0 have also been included.
    /// </summary>
    [Indicator("Bollinger Percent B (%b)", "{AAA0CBE9-6117-400E-A597-626200AC18CE}", Format = "Bollinger %b% (%PriceType%,%Period%,%MAType%,%Deviation%) = %B%", IsOverlay = false, Description = @"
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
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dot)]
    [LevelLine(50, Color = OutputColor.Red, Style = LineStyle.Dot)]
    [LevelLine(100, Color = OutputColor.Red, Style = LineStyle.Dot)]
    public class BollingerPercentBIndicator : Indicator
    {
        // The applied price is used both to build the bands and as the value placed within them.
        // Both therefore always come from the same series.
        IDataSeries _price;

        /// <summary>
        /// Gets or sets the PriceType parameter.
        /// Applied price.
        /// </summary>
        [Parameter("Bollinger Bands Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }
        /// <summary>
        /// Gets or sets the Period parameter.
        /// Averaging period.
        /// </summary>
        [Parameter("Bollinger Bands Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }
        /// <summary>
        /// Gets or sets the MAType parameter.
        /// Averaging method to apply.
        /// </summary>
        [Parameter("Bollinger Bands MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }
        /// <summary>
        /// Gets or sets the Deviation parameter.
        /// Bootom and top band deviation.
        /// </summary>
        [Parameter("Bollinger Bands Standard Deviations", ParameterType.Double, DefaultValue = 2.0)]
        public double Deviation { get; set; }
        /// <summary>
        /// Gets the B output.
        /// </summary>
        [Output("%b", Color = OutputColor.Teal, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries B { get; set; }

        /// <summary>
        /// This method is called on indicator's initialization.
        /// </summary>
        protected override void OnInitialize()
        {
            // PriceType decides both the band input and the value compared to the bands. It is
            // read only at initialization.
            _price = CreateSeries(PriceType);
        }

        /// <summary>
        /// This method is called on every tick.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // Both band calls share Period, MAType and Deviation, so the pair describes one
            // envelope. Deviation has no declared minimum or maximum here, unlike the other band
            // indicators.
            var top = Indicators.BBandTop(index, _price, Period, MAType, Deviation); // Calculate top Bollinger Band
            var bot = Indicators.BBandBot(index, _price, Period, MAType, Deviation); // Calculate bottom Bollinger Band
            // Example: price 102, bot 96, top 104 gives (102 - 96) / 8 * 100 = 75. A price above
            // Top gives more than 100, and a price below Bottom gives less than 0. If top equals
            // bot, the double division yields infinity or NaN instead of throwing.
            B[index] = (_price[index] - bot) / (top - bot) * 100; // Calculate %b
        }
    }
}
