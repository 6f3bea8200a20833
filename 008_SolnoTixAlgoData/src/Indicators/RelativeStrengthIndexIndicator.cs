/*
 * Computes a relative strength index of a chosen price. Each bar's one-bar price change is split
 * into a gain and a loss size, stored in RsiR1 and RsiR2. Each of these is smoothed by All.Wilders
 * over Tpr bars, and the ratio of smoothed gain to smoothed loss becomes 100 - 100 / (1 + ratio).
 * The steps match the relative momentum index above, with the change span fixed at one bar.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    // Dashed level lines are drawn at 70, 30 and 50 on the oscillator's scale.
    [Indicator("Relative Strength Index (RSI)", "{231e9ba5-b899-4b8d-a255-7e3fdbb52767}", IsOverlay = false, Format = "RSI (%Price%,%tpr%) = %RSIndex%", Description = "\nRelative Strength Index (RSI)\n\nOverview\n\nDeveloped by J. Wells Wilder and introduced in his 1978 book, “New Concepts in Technical Trading Systems”, the Relative Strength Index (RSI) has become a very popular oscillator and useful momentum oscillator. The RSI compares a trading instrument’s magnitude of recent gains against its magnitude of recent losses and quantifies this information into a value that ranges between 0 and 100.\n\nOften times the name Relative Strength Index is slightly confusing or misleading because the RSI does not compare the relative strength of two trading instruments, but rather the internal strength of a single trading instrument. A more appropriate name might have been Internal Strength Index”, but most traders simply refer to it as “the RSI” in an effort not to confuse it with John Murphy’s “Relative Strength” charts and IBD’s “Relative Strength” rankings.\n\nInterpretation\n\nThere are several popular methods of analyzing the RSI, some of which include:\n\nDivergence: Looking for divergences between the RSI and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the RSI; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the RSI. These types of divergence are often indications of an impending reversal. \n\nOverbought/Oversold Conditions: The RSI can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the RSI being greater than or equal to the 70% level while an oversold condition is generally described as the RSI being less than or equal to the 30% level. Trades can be generated when the RSI crosses these levels. When the RSI crosses above 30 a buy signal is given. Alternatively, when the RSI crosses below 70 a sell signal is given.\n\nSupport /Resistance and “Failure Swings”: The RSI shows, sometimes more clearly than price itself, levels of support and resistance. Failure swings (a.k.a. support/resistance breakouts) occur when the RSI surpasses a previous high (peak) or falls below a recent low (trough).\n\nRSI / 50-level Crossover: When the RSI crosses above 50 a buy signal is given. Alternatively, when the RSI crosses below 50 a sell signal is given.\n\nChart Formations: The RSI often forms chart patterns such as head and shoulders or triangles that may or may not be visible on the price chart. \n\nImplementation\n\nThe RSI Price and RSI Periods inputs have been parameterized to allow the user full customization of the RSI indicator. The RSI is plotted as a solid blue line; Horizontal dashed lines identifying common overbought and oversold levels are displayed at the 70/30 levels; A horizontal gray dashed line represents the 50 level. \n")]
    [LevelLine(70, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [LevelLine(30, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [LevelLine(50, Color = OutputColor.Gray, Style = LineStyle.Dash)]
    public class RelativeStrengthIndexIndicator : Indicator
    {
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        // Smoothing length handed to both Wilders calls; the default is 14.
        [Parameter("RMI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int Tpr { get; set; }

        [Output("(RSI)", Color = OutputColor.LightRed, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries RsIndex { get; set; }
        // Working series with no Output attribute, read back as whole series by the Wilders calls.
        public IIndicatorDataSeries RsiR1 { get; set; }
        public IIndicatorDataSeries RsiR2 { get; set; }

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            // _price is assigned only here, so this must run before OnCalculate.
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // The offset of -1 passed to All.Ref makes the change always span exactly one bar.
            var priceChange = _price[index] - All.Ref(_price, index, -1);

            // Gains go to RsiR1 and the size of each drop goes to RsiR2. A change that is neither
            // greater nor less than zero leaves both at 0, and a fall of 2.5 gives RsiR1 0 and
            // RsiR2 2.5.
            RsiR1[index] = (priceChange.Greater(0) == 1) ? priceChange : 0;
            RsiR2[index] = (priceChange.Less(0) == 1) ? Math.Abs(priceChange) : 0;

            // Both calls read RsiR1 and RsiR2 including the values just written above, so the
            // split must come first.
            var rs = MathUtility.Div(All.Wilders(index, RsiR1, Tpr), All.Wilders(index, RsiR2, Tpr));

            // For example, a smoothed gain of 1.5 and loss of 0.5 give rs 3 and 100 - 25 = 75,
            // while equal averages give rs 1 and 50.
            RsIndex[index] = 100 - (100 / (1 + rs));
        }

    }
}
