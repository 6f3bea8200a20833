/*
 * Computes the relative strength index from bar-to-bar changes in the chosen price. Each
 * OnCalculate call splits the change into a gain and a loss, stores them in RsiR1 and RsiR2, and
 * smooths both with All.Wilders over Tpr bars. Their ratio is then turned into a value between 0
 * and 100 for any non-negative ratio. The two helper series must be written before the smoothing
 * calls at the same index, since those calls read them.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Relative Strength Index (RSI)", "{231e9ba5-b899-4b8d-a255-7e3fdbb52767}", Format = "RSI (%Price%,%tpr%) = %RSIndex%", IsOverlay = false, Description = @"
Relative Strength Index (RSI)

Overview

Developed by J. Wells Wilder and introduced in his 1978 book, “New Concepts in Technical Trading Systems”, the Relative Strength Index (RSI) has become a very popular oscillator and useful momentum oscillator. The RSI compares a trading instrument’s magnitude of recent gains against its magnitude of recent losses and quantifies this information into a value that ranges between 0 and 100.

Often times the name Relative Strength Index is slightly confusing or misleading because the RSI does not compare the relative strength of two trading instruments, but rather the internal strength of a single trading instrument. A more appropriate name might have been Internal Strength Index”, but most traders simply refer to it as “the RSI” in an effort not to confuse it with John Murphy’s “Relative Strength” charts and IBD’s “Relative Strength” rankings.

Interpretation

There are several popular methods of analyzing the RSI, some of which include:

Divergence: Looking for divergences between the RSI and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the RSI; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the RSI. These types of divergence are often indications of an impending reversal. 

Overbought/Oversold Conditions: The RSI can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the RSI being greater than or equal to the 70% level while an oversold condition is generally described as the RSI being less than or equal to the 30% level. Trades can be generated when the RSI crosses these levels. When the RSI crosses above 30 a buy signal is given. Alternatively, when the RSI crosses below 70 a sell signal is given.

Support /Resistance and “Failure Swings”: The RSI shows, sometimes more clearly than price itself, levels of support and resistance. Failure swings (a.k.a. support/resistance breakouts) occur when the RSI surpasses a previous high (peak) or falls below a recent low (trough).

RSI / 50-level Crossover: When the RSI crosses above 50 a buy signal is given. Alternatively, when the RSI crosses below 50 a sell signal is given.

Chart Formations: The RSI often forms chart patterns such as head and shoulders or triangles that may or may not be visible on the price chart. 

Implementation

The RSI Price and RSI Periods inputs have been parameterized to allow the user full customization of the RSI indicator. The RSI is plotted as a solid blue line; Horizontal dashed lines identifying common overbought and oversold levels are displayed at the 70/30 levels; A horizontal gray dashed line represents the 50 level. 
")]
    [LevelLine(70, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(50, Style = LineStyle.Dash, Color = OutputColor.Grey)]
    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class RelativeStrengthIndexIndicator : Indicator
    {
        // Price series chosen by Price, created in OnInitialize before the first bar.
        IDataSeries _price;
        
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        // Smoothing length for both the gain and the loss averages.
        [Parameter("RMI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int Tpr { get; set; }

        [Output("(RSI)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries RsIndex { get; set; }

        // Gain per bar: the change when positive, otherwise zero.
        public IIndicatorDataSeries RsiR1 { get; set; }

        // Loss per bar as a positive amount, otherwise zero. A bar with no change puts zero in
        // both series.
        public IIndicatorDataSeries RsiR2 { get; set; }
        
        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // Change against the value All.Ref returns at offset -1, the neighbouring bar.
            var diff = _price[index] - All.Ref(_price, index, -1);
            // The comparison counts as true only when Greater returns exactly 1.0. A change of
            // zero fails both this test and the Less test below.
            RsiR1[index] = diff.Greater(0) == 1.0 ? diff : 0.0;
            RsiR2[index] = diff.Less(0) == 1.0 ? System.Math.Abs(diff) : 0.0;
            // Average gain over average loss through MathUtility.Div; for example, average gain 2
            // and average loss 1 give rs 2.
            var rs= MathUtility.Div(All.Wilders(index, RsiR1, Tpr), All.Wilders(index, RsiR2, Tpr));
            // rs 2 gives 100 - 100 / 3, about 66.67. rs 0, with no gains, gives 0, and large rs
            // values approach 100.
            RsIndex[index] = 100.0 - 100.0 / (1.0 + rs);
        }
        
    }

}
