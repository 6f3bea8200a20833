/*
 * Measures price change as the current value of one selected price series minus the value Ref
 * returns for an offset of -Period. The resulting line crosses the dashed zero level whenever the
 * two are equal. It keeps no state between bars beyond the price series created in OnInitialize,
 * so each index is computed on its own.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    [Indicator("Momentum", "{6BE47EB4-44BA-46EF-89CF-A5B5DE6A7D60}", Description = "Momentum\r\n\r\nOverview\r\n\r\nThe momentum indicator is one of the simplest equations available in modern technical analysis. Momentum is a measure of price change velocity calculated as the difference between the current bar's price and the price a selected number of bars ago. Basically, it represents the rate of change of the trading instrument's price over those specified time periods. The faster prices rise, the larger the increase in momentum. The faster prices decline, the larger the decrease in momentum. As the price movement begins to slow the momentum will also slow and return to a more median level.\r\n\r\nInterpretation\r\n\r\nThe Momentum indicator is a versatile indicator capable of producing a wide array of buy and sell signals. However, there are three basic methods of interpreting the Momentum indicator: \r\n\r\nZero-Level Crossovers: A buy signal occurs when Momentum crosses above zero and a sell signal occurs when momentum crosses below zero. \r\n \r\nExtreme Overbought/Oversold Levels: To use Momentum as an overbought/oversold indicator, the user must identify potential overbought and oversold levels based on previous indicator readings; When choosing the overbought and oversold levels the user should ensure that at least two-thirds of previous Momentum values fall between the overbought and oversold levels. Readings above the overbought level imply an overbought condition (and a pending price correction) while readings below the oversold level imply an oversold condition (and a pending rally).\r\n\r\nTrend Line Breakouts: Trend lines can be drawn connecting the peaks and troughs of the Momentum indicator. Often momentum begins to turn before price thereby making it a leading indicator. Momentum readings breaking above a declining trend line warns of a possible bullish reversal while momentum readings breaking below a rising trend line warns of a possible bearish reversal.\r\n\r\nImplementation\r\n\r\nThe Price and Periods inputs have been parameterized to allow the user full customization of the Momentum indicator.", Format = "Momentum (%PriceType%,%Period%) = %Momentum%", IsOverlay = false)]
    public class MomentumIndicator : Indicator
    {
        // Price series picked by PriceType; both terms of the subtraction read from it, so they
        // are in the same units.
        private IDataSeries _price;

        // Declared range is 1 to 100; the value is negated before being passed to Ref as the
        // offset.
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Output("(Momentum)", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries Momentum { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // All is cast to IAnalysisToolsUtility to reach Ref. Worked example with Period 10: a
            // current close of 105 and a Ref value of 100 give a momentum of 5. A positive value
            // means the price is above the referenced value, and a negative value means it is
            // below.
            Momentum[index] = _price[index] - ((IAnalysisToolsUtility)All).Ref(_price, index, -Period);
        }
    }
}
