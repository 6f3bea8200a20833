/*
 * Computes a rate of change for each bar by comparing the chosen price with the price that All.Ref
 * returns at offset -TPr. The result is either a plain difference or a percentage of that
 * reference price. The price series is fixed once in OnInitialize, and OnCalculate fills one value
 * of Roc per call without keeping other state.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    [Indicator("Rate of Change (ROC)", "{41ac8e75-5275-4971-8ab1-98ce07e928c0}", Format = "ROC (%Pr%,%tPr%,%CalcMethod%) = %ROC%", IsOverlay = false, Description = @"
Rate of Change (ROC)

Overview

The Rate of Change (ROC) indicator calculates how price has changed within a specified number of time periods by calculating the difference between the current bar's price and the price a selected number of bars ago. The difference is calculated in Points or as a Percentage. The ROC moves in a wave-like fashion (similar to that of price), but it oscillates above and below an equilibrium level set at zero. The ROC rises as prices rise; The ROC declines as prices decline. The greater the change in prices, the greater the change in the ROC indicator.

To calculate the ROC in Points:

ROCPoints = Today's Price - Price n-Periods Ago

To calculate the ROC as a Percentage:

ROCPercentage = ((Today's Price - Price n-Periods Ago) / Price n-Periods Ago) * 100

Interpretation

The ROC indicator is a simple indicator capable of producing a myriad of buy and sell signals. However, there are four basic methods of interpreting the ROC indicator: 

Zero-Level Crossovers: A buy signal occurs when the ROC crosses above zero and a sell signal occurs when the ROC crosses below zero. 
 
Overbought/Oversold Levels: To use ROC as an overbought/oversold indicator, generally a few assumptions are made: The higher the ROC readings the more overbought a trading instrument is and the lower the ROC readings the more oversold a trading instrument is. Readings above the overbought level imply an overbought condition (and a pending price correction) while readings below the oversold level imply an oversold condition (and a pending rally). However, it is worth remembering that prices may remain overbought or oversold for extended periods of time. When this happens, it may actually suggest that the trend will continue rather than reverse.

Trend Line Breakouts: Trend lines can be drawn connecting the peaks and troughs of the ROC indicator. Often ROC begins to turn before price thereby making it a leading indicator. ROC readings breaking above a declining trend line warns of a possible bullish reversal while momentum readings breaking below a rising trend line warns of a possible bearish reversal.

Divergence: Looking for divergences between the ROC indicator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the ROC; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the ROC.

Implementation

The Price, Periods, and Calculation Method inputs have been parameterized to allow the user full customization of this indicator.
")]
    public class RateOfChangeIndicator : Indicator
    {
        // Price series selected by Pr. It is created before any bar is calculated and read twice
        // per bar, for the current value and the reference value.
        IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        // Distance in bars to the reference price. It is passed negated to All.Ref, so 12 means
        // the comparison bar is read at offset -12.
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 12)]
        public int TPr { get; set; }

        // Chooses between the two formulas in OnCalculate: Points gives the raw difference, and
        // any other RocMode value gives the percentage.
        [Parameter("Calculation Method", ParameterType.Enumeration, DefaultValue = RocMode.Points)]
        public RocMode CalcMethod { get; set; }

        [Output("(ROC)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries Roc { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Pr);
        }

        protected override void OnCalculate(int index)
        {
            // The reference price is read once and used in both branches, so both modes compare
            // the same pair of prices.
            var price_ref = All.Ref(_price, index, -TPr);
            // With current price 110 and reference 100, Points gives 10 and the percentage mode
            // gives (110 - 100) / 100 * 100 = 10. With a reference of 50 and a price of 55, Points
            // gives 5 but the percentage mode gives 10.
            Roc[index] = CalcMethod == RocMode.Points
                             ? _price[index] - price_ref
                             : (_price[index] - price_ref)/price_ref*100.0;
        }
    }
}
