/*
 * Produces a percentage oscillator showing how far the chosen price sits above or below its own
 * moving average. OnInitialize builds the price series once from PriceType. For each bar,
 * OnCalculate asks Indicators.Mov for the average of that series over Period bars using MAType,
 * then writes the percentage gap between price and average into DisparityIndex. The level line at
 * 0 marks bars where price equals the average.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Disparity Index",
        "{A33CF014-8DB4-44B2-82D3-7D7854CA8D65}",
        Format = "Disparity Index (%PriceType%,%Period%,%MAType%) = %DisparityIndex%",
        IsOverlay = false, Description =
            "\r\n" +
            "Disparity Index\r\n" +
            "\r\n" +
            "Overview\r\n" +
            "\r\n" +
            "Developed by Steve Nison and described in his book entitled \"Beyond Candlesticks\", the Disparity Index compares the" +
            " market price to an n-periods moving average of market prices and calculates a percentage-based oscillator. When the" +
            " Disparity Index is at 0, the current market price is the same as the n-periods moving average value. When the Dispari" +
            "ty Index is below 0, the current market price is below the n-periods moving average by that percentage amount. When" +
            " the Display Index is above 0, the current market price is above the n-periods moving average by that percentage amount." +
            " \r\n" +
            "\r\n" +
            "Calculation\r\n" +
            "\r\n" +
            "The Disparity Index is calculated by subtracting an n-periods moving average of market prices from the current market" +
            " price, dividing that value by the n-periods moving average, and then multiplying the result by 100.\r\n" +
            "\r\n" +
            "Interpretation\r\n" +
            "\r\n" +
            "The Disparity Index is a very versatile indicator and can be used with several different techniques to generate trading" +
            " signals.\r\n" +
            "\r\n" +
            "Disparity Index / Zero Level Crossover: A buy signal occurs when the Disparity Index crosses above zero and a sell sig" +
            "nal occurs when the Disparity Index crosses below zero.\r\n" +
            "\r\n" +
            "Divergence: Looking for divergences between the Disparity Index and price can prove to be very effective in identifyi" +
            "ng potential reversal and/or trend continuation points in price movement. There are several types of divergences: " +
            "\r\n" +
            "\r\nClassic Divergence (aka: Regular Divergence)\r\n" +
            "* Bullish Divergence = Lower lows in price and higher lows in the MACD\r\n" +
            "* Bearish Divergence = Higher highs in price and lower highs in the MACD\r\n" +
            "\r\nHidden Divergence (aka: Reverse, Continuation, Trend Divergence)\r\n" +
            "* Bullish Divergence = Lower lows in MACD and higher lows in price\r\n" +
            "* Bearish Divergence = Higher highs in MACD and lower highs in price\r\n" +
            "\r\n" +
            "Overbought/Oversold Conditions: The Disparity Index can be used to identify potential overbought and oversold conditi" +
            "ons in price movements. An Overbought condition is generally described as the Disparity Index being greater than or" +
            " equal to its upper bound level while an oversold condition is generally described as the Disparity Index being less" +
            " than or equal to its lower bound level. The Disparity Index’s upper and lower bounds values must be carefully determined" +
            " after studying how the index reacts to the instrument’s price movements that it is being used to evaluate. Trades" +
            " can be generated when the Disparity Index crosses these levels. A buy signal occurs when the Disparity Index declines" +
            " below its lower bound and then rises above that level. A sell signal occurs when the Disparity Index rises above its" +
            " upper bound and then declines below that level.\r\n" +
            "\r\n" +
            "Nison also recommends combining the Disparity Index with candlesticks patterns such as harami cross patterns, koma’s" +
            " (a.k.a. spinning tops or small real body candles) and doji’s.\r\n")]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class DisparityIndexIndicator : Indicator
    {
        // The same series serves as the value being compared and as the input to the average. It
        // is assigned only in OnInitialize, so OnCalculate depends on that call having run first.
        private IDataSeries _price;

        // Window length passed to Indicators.Mov. The attribute bounds it to 1..9999.
        [Parameter("Period", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        // Read only in OnInitialize, so the series it selects stays fixed for the whole run.
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        // Picks the averaging method that Indicators.Mov applies. The percentage formula in
        // OnCalculate is the same whichever method is chosen.
        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        [Output("Index", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries DisparityIndex { get; set; }
        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Computed fresh for every bar; this class keeps no averages between calls.
            var avg = Indicators.Mov(index, _price, Period, MAType);

            // Worked example: price 105 with avg 100 gives (105 - 100) / 100 * 100 = 5, and price
            // 95 gives -5. Because the arithmetic is in double, an avg of 0 yields an infinity or
            // NaN rather than an exception.
            DisparityIndex[index] = (_price[index] - avg) / avg * 100;
        }
    }
}
